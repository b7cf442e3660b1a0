/*
 * Shows a given message in a read-only, multiline box, and the constructor returns only once OK
 * (also the accept button for Enter) closes the dialog.
 */
using System;
using System.Windows.Forms;

namespace WebTV
{
    /// <summary>
    /// Lists the problems found in the edit strip, one a line, or a failed import or export. The
    /// constructor shows it modally, because its callers keep no reference.
    /// </summary>
    public class ErrorMessageForm : System.Windows.Forms.Form
    {
        #region Constructors

        public ErrorMessageForm(string errorMessage)
        {
            InitializeComponent();

            tbErrorMessage.Text = errorMessage;
            // ShowDialog blocks here until the dialog closes.
            ShowDialog();
        }

        #endregion

        #region Events

        private void bOk_Click(object sender, EventArgs e)
        {
            // Close ends the modal loop started in the constructor.
            Close();
        }

        #endregion

        #region Designer

        private System.Windows.Forms.TextBox tbErrorMessage;
        private System.Windows.Forms.Button bOk;

        private void InitializeComponent()
        {
            this.tbErrorMessage = new System.Windows.Forms.TextBox();
            this.bOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbErrorMessage
            // 
            this.tbErrorMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbErrorMessage.Location = new System.Drawing.Point(12, 12);
            this.tbErrorMessage.Multiline = true;
            this.tbErrorMessage.Name = "tbErrorMessage";
            this.tbErrorMessage.ReadOnly = true;
            this.tbErrorMessage.Size = new System.Drawing.Size(290, 70);
            this.tbErrorMessage.TabIndex = 1;
            // 
            // bOk
            // 
            this.bOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOk.Location = new System.Drawing.Point(227, 88);
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(75, 23);
            this.bOk.TabIndex = 0;
            this.bOk.Text = "OK";
            this.bOk.UseVisualStyleBackColor = true;
            this.bOk.Click += new System.EventHandler(this.bOk_Click);
            // 
            // ErrorMessageForm
            // 
            this.AcceptButton = this.bOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(314, 123);
            this.Controls.Add(this.bOk);
            this.Controls.Add(this.tbErrorMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ErrorMessageForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Error";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
