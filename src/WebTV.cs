/*
 * Provides the editing bar for a list of TV channels and radio stations, plus the data types that
 * list is built from. ucEditControls holds a TV-or-Radio choice, a name, a URL and Add/Update and
 * Delete buttons. Its owner calls UpdateControls with the current selection and listens for three
 * events that carry the field values. clsRowInChannelOrStationTable holds one entry and orders by
 * name. clsChannelOrStationTable keeps those entries with unique names and re-sorts the list after
 * each add.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AxWMPLib;


namespace WebTV
{
    public class ucEditControls : System.Windows.Forms.UserControl
    {
        #region Constructors

        public ucEditControls()
        {
            InitializeComponent();
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Delegates

        /// <summary>
        /// The arguments are the combo box text ("TV" or "Radio"), the name and the URL, exactly as
        /// typed.
        /// </summary>
        public delegate void AddUpdateHandler(string tvOrRadio, string channelOrStationName, string channelOrStationUrl);

        public event AddUpdateHandler OnAddButtonPressed;

        public event AddUpdateHandler OnUpdateButtonPressed;

        public delegate void DeleteHandler();

        /// <summary>
        /// This event carries no data, so the owner must know which entries are selected.
        /// </summary>
        public event DeleteHandler OnDeleteButtonPressed;
        
        #endregion

        #region Public Methods

        /// <summary>
        /// The selection count picks the mode. A count of 0 clears the fields, labels the button
        /// Add and disables Delete. A count of 1 fills the fields from the arguments, labels it
        /// Update and enables Delete. A count of 2 or more clears the fields and labels it Add, but
        /// leaves Delete enabled. The string arguments are used only when the count is 1.
        /// </summary>
        public void UpdateControls(int selectedItemsCount, string tvOrRadio, string channelOrStationName, string channelOrStationUrl)
        {
            switch (selectedItemsCount)
            {
                case 0:
                    bAddUpdate.Text = "Add";
                    cbTVOrRadio.SelectedItem = null;
                    tbChannelOrStationName.Text = "";
                    tbChannelOrStationUrl.Text = "";
                    bDelete.Enabled = false;
                    break;
                case 1:
                    bAddUpdate.Text = "Update";
                    cbTVOrRadio.Text = tvOrRadio;
                    tbChannelOrStationName.Text = channelOrStationName;
                    tbChannelOrStationUrl.Text = channelOrStationUrl;
                    bDelete.Enabled = true;
                    break;
                default:
                    bAddUpdate.Text = "Add";
                    cbTVOrRadio.SelectedItem = null;
                    tbChannelOrStationName.Text = "";
                    tbChannelOrStationUrl.Text = "";
                    bDelete.Enabled = true;
                    break;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Validates all three fields, then raises Add or Update depending on the button's current
        /// label, which only UpdateControls sets. Until UpdateControls has been called the label is
        /// empty, so a valid click raises neither event.
        /// </summary>
        private void bAddUpdate_Click(object sender, EventArgs e)
        {
            bool fieldsAreOk = true;

            // Each failed check adds one line. For example, no type chosen and an empty URL give
            // two lines and raise no event.
            System.Text.StringBuilder errorMessage = new System.Text.StringBuilder();
            // The combo box is a DropDownList, so its text is "TV", "Radio" or empty.
            if (cbTVOrRadio.Text != "TV" && cbTVOrRadio.Text != "Radio")
            {
                errorMessage.AppendLine("* Select: TV Or Radio");
                fieldsAreOk = false;
            }
            if (tbChannelOrStationName.Text == "")
            {
                errorMessage.AppendLine("* Channel Or Station Name must not be empty");
                fieldsAreOk = false;
            }
            if (tbChannelOrStationUrl.Text == "")
            {
                errorMessage.AppendLine("* Channel Or Station Url must not be empty");
                fieldsAreOk = false;
            }

            if (fieldsAreOk)
            {
                if (bAddUpdate.Text == "Add")
                {
                    if (OnAddButtonPressed != null)
                        OnAddButtonPressed.Invoke(cbTVOrRadio.Text, tbChannelOrStationName.Text, tbChannelOrStationUrl.Text);
                }
                else if (bAddUpdate.Text == "Update")
                {
                    if (OnUpdateButtonPressed != null)
                        OnUpdateButtonPressed.Invoke(cbTVOrRadio.Text, tbChannelOrStationName.Text, tbChannelOrStationUrl.Text);
                }
            }
            else
            {
                // The collected message goes to ErrorMessageForm. No event is raised and the
                // fields keep what was typed.
                new ErrorMessageForm(errorMessage.ToString());
            }
        }

        private void bDelete_Click(object sender, EventArgs e)
        {
            if (OnDeleteButtonPressed != null)
                OnDeleteButtonPressed.Invoke();
        }

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button bDelete;
        private System.Windows.Forms.Button bAddUpdate;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox tbChannelOrStationUrl;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox tbChannelOrStationName;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox cbTVOrRadio;

        /// <summary>
        /// Lays out the bar. The URL group and its text box are anchored left and right, so they
        /// stretch with the control's width, while the button group is anchored top-right and stays
        /// at the right edge.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.bDelete = new System.Windows.Forms.Button();
            this.bAddUpdate = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.tbChannelOrStationUrl = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tbChannelOrStationName = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbTVOrRadio = new System.Windows.Forms.ComboBox();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox5.Controls.Add(this.bDelete);
            this.groupBox5.Controls.Add(this.bAddUpdate);
            this.groupBox5.Location = new System.Drawing.Point(960, 3);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(119, 49);
            this.groupBox5.TabIndex = 16;
            this.groupBox5.TabStop = false;
            // 
            // bDelete
            // 
            this.bDelete.Location = new System.Drawing.Point(62, 16);
            this.bDelete.Name = "bDelete";
            this.bDelete.Size = new System.Drawing.Size(50, 23);
            this.bDelete.TabIndex = 6;
            this.bDelete.Text = "Delete";
            this.bDelete.UseVisualStyleBackColor = true;
            this.bDelete.Click += new System.EventHandler(this.bDelete_Click);
            // 
            // bAddUpdate
            // 
            this.bAddUpdate.Location = new System.Drawing.Point(6, 16);
            this.bAddUpdate.Name = "bAddUpdate";
            this.bAddUpdate.Size = new System.Drawing.Size(50, 23);
            this.bAddUpdate.TabIndex = 5;
            this.bAddUpdate.UseVisualStyleBackColor = true;
            this.bAddUpdate.Click += new System.EventHandler(this.bAddUpdate_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.tbChannelOrStationUrl);
            this.groupBox4.Location = new System.Drawing.Point(276, 3);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(678, 49);
            this.groupBox4.TabIndex = 15;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Channel or Station Url";
            // 
            // tbChannelOrStationUrl
            // 
            this.tbChannelOrStationUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbChannelOrStationUrl.Location = new System.Drawing.Point(6, 17);
            this.tbChannelOrStationUrl.Name = "tbChannelOrStationUrl";
            this.tbChannelOrStationUrl.Size = new System.Drawing.Size(666, 20);
            this.tbChannelOrStationUrl.TabIndex = 2;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tbChannelOrStationName);
            this.groupBox3.Location = new System.Drawing.Point(92, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(178, 49);
            this.groupBox3.TabIndex = 14;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Channel or Station Name";
            // 
            // tbChannelOrStationName
            // 
            this.tbChannelOrStationName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbChannelOrStationName.Location = new System.Drawing.Point(6, 17);
            this.tbChannelOrStationName.Name = "tbChannelOrStationName";
            this.tbChannelOrStationName.Size = new System.Drawing.Size(166, 20);
            this.tbChannelOrStationName.TabIndex = 1;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbTVOrRadio);
            this.groupBox2.Location = new System.Drawing.Point(1, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(85, 49);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "TV or Radio";
            // 
            // cbTVOrRadio
            // 
            this.cbTVOrRadio.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbTVOrRadio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTVOrRadio.FormattingEnabled = true;
            this.cbTVOrRadio.Items.AddRange(new object[] {
            "TV",
            "Radio"});
            this.cbTVOrRadio.Location = new System.Drawing.Point(7, 17);
            this.cbTVOrRadio.Name = "cbTVOrRadio";
            this.cbTVOrRadio.Size = new System.Drawing.Size(72, 21);
            this.cbTVOrRadio.TabIndex = 8;
            // 
            // ucEditControls
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Name = "ucEditControls";
            this.Size = new System.Drawing.Size(1081, 54);
            this.groupBox5.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }

    /// <summary>
    /// Holds one list entry. ToString returns the name so list controls display it, and the class
    /// is marked Serializable.
    /// </summary>
    [Serializable]
    public class clsRowInChannelOrStationTable : IComparable
    {
        #region Members

        public string TVOrRadio;

        public string ChannelOrStationName;

        public string ChannelOrStationUrl;

        public bool IsInFavorites;

        #endregion

        #region Constructors

        public clsRowInChannelOrStationTable(string tvOrRadio, string channelOrStationName, string channelOrStationUrl, bool isInFavorites)
        {
            TVOrRadio = tvOrRadio;
            ChannelOrStationName = channelOrStationName;
            ChannelOrStationUrl = channelOrStationUrl;
            IsInFavorites = isInFavorites;
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            return (ChannelOrStationName);
        }

        /// <summary>
        /// Orders rows by name with string.CompareTo, which is culture-sensitive. The argument is
        /// cast without a check, so it must be another row. The table's Sort depends on this
        /// method.
        /// </summary>
        public int CompareTo(object obj)
        {
            return (this.ChannelOrStationName.CompareTo(((clsRowInChannelOrStationTable)obj).ChannelOrStationName));
        }

        #endregion
    }

    [Serializable]
    public class clsChannelOrStationTable
    {
        #region Members

        private List<clsRowInChannelOrStationTable> mRowsInChannelOrStationTable = new List<clsRowInChannelOrStationTable>();

        #endregion

        #region Methods

        /// <summary>
        /// Matches by exact, case-sensitive name only, ignoring type, URL and favorite flag. It
        /// scans the whole list and returns the last match, or null when there is none.
        /// </summary>
        public clsRowInChannelOrStationTable Contains(clsRowInChannelOrStationTable rowInChannelOrStationTable)
        {
            clsRowInChannelOrStationTable returnRowInChannelOrStationTable = null;

            foreach (clsRowInChannelOrStationTable row in mRowsInChannelOrStationTable)
                if (row.ChannelOrStationName == rowInChannelOrStationTable.ChannelOrStationName)
                    returnRowInChannelOrStationTable = row;

            return returnRowInChannelOrStationTable;
        }

        /// <summary>
        /// Rejects a row whose name is already present, so adding "News" twice returns false the
        /// second time. Otherwise it appends the row, re-sorts the whole list and returns true.
        /// </summary>
        public bool Add(clsRowInChannelOrStationTable rowInChannelOrStationTable)
        {
            bool returnbool = false;

            if (this.Contains(rowInChannelOrStationTable) == null)
            {
                mRowsInChannelOrStationTable.Add(rowInChannelOrStationTable);
                Sort();
                returnbool = true;
            }
            
            return returnbool;
        }

        /// <summary>
        /// Removes the stored row that matches by name, which need not be the instance passed in.
        /// It returns false when no row has that name.
        /// </summary>
        public bool Remove(clsRowInChannelOrStationTable rowInChannelOrStationTable)
        {
            bool returnbool = false;

            clsRowInChannelOrStationTable row = this.Contains(rowInChannelOrStationTable);
            if (row != null)
            {
                mRowsInChannelOrStationTable.Remove(row);
                returnbool = true;
            }

            return returnbool;
        }

        public void Sort()
        {
            mRowsInChannelOrStationTable.Sort();
        }

        /// <summary>
        /// Returns the live list, not a copy. Changes made through it bypass the duplicate check
        /// and the sorting in Add.
        /// </summary>
        public List<clsRowInChannelOrStationTable> GetRowsInChannelOrStationTable()
        {
            return mRowsInChannelOrStationTable;
        }

        #endregion
    }
}
