/*
 * Restores the window's place, top-most flag and panel visibility from Settings, loads the list
 * file into the table, then selects the stored filter, whose change event fills the list. A single
 * selected row's URL goes to the player, and the selected count sets the edit strip's mode. Add,
 * update and delete save the list file and refill the list, which clears the selection; the
 * favourite toggle saves without refilling. Location and size are stored only on closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WebTV
{
    /// <summary>
    /// The player window. The channel panel holds the filter, the list and the edit strip; the
    /// handlers here make the table changes and save the list file after each.
    /// </summary>
    public class MainFrm : System.Windows.Forms.Form
    {
        #region Members

        /// <summary>
        /// All table edits and file reads and writes in this form go through this one pointer.
        /// </summary>
        private clsChannelOrStationTablePointer mChannelOrStationTablePointer = new clsChannelOrStationTablePointer();

        #endregion

        #region Constructors

        public MainFrm()
        {
            InitializeComponent();

            Location = Settings.Location;
            Size = Settings.Size;
            TopMost = Settings.AlwaysOnTop;
            pChannelPanel.Visible = Settings.Visible;
            tsmiAlwaysOnTop.Image = CheckedImage(TopMost);
            tsmiRunAtStartup.Image = CheckedImage(Settings.RunAtStartup);
            tsmiChannelPanel.Image = CheckedImage(Settings.Visible);

            // This must come before the filter is set, because setting it raises the event that
            // fills the list from the table.
            mChannelOrStationTablePointer.LoadTxt();

            // Selecting the filter fills the list. Nothing stored, or an unknown choice, gives All.
            int filterIndex = cbFavTVRadioAll.Items.IndexOf(Settings.FavTVRadioAll);
            // For a stored TV, IndexOf gives 1; for no match it gives -1 and 3 is used. The combo
            // starts at -1, so any index set here raises the event.
            cbFavTVRadioAll.SelectedIndex = filterIndex < 0 ? 3 : filterIndex;

            // The entry played last is selected, and so plays, when the filter shows it.
            lbChannelsAndStations.SelectedIndex = lbChannelsAndStations.FindStringExact(Settings.ChannelOrStation);
        }

        #endregion

        #region Methods

        private static Bitmap CheckedImage(bool isChecked)
        {
            return (isChecked ? Properties.Resources._checked : Properties.Resources._unchecked);
        }

        /// <summary>
        /// Fills the list from the table in its order, through the filter, and puts the edit strip
        /// in Add mode since nothing is selected after.
        /// </summary>
        private void ShowChannelsAndStations()
        {
            // Fav tests the favourite flag, All passes every row, and TV or Radio must equal the
            // row's type exactly.
            string filter = (string)cbFavTVRadioAll.SelectedItem;

            lbChannelsAndStations.BeginUpdate();
            lbChannelsAndStations.Items.Clear();
            // Rows go in as objects, shown through their ToString; the handlers cast SelectedItem
            // back to the row, and edits through that reference change the table.
            foreach (clsRowInChannelOrStationTable row in mChannelOrStationTablePointer.ChannelOrStationTable.GetRowsInChannelOrStationTable())
                if (filter == "All" || (filter == "Fav" && row.IsInFavorites) || row.TVOrRadio == filter)
                    lbChannelsAndStations.Items.Add(row);
            lbChannelsAndStations.EndUpdate();

            ucEditControls.UpdateControls(0, "", "", "");
        }

        #endregion

        #region Events

        private void cbFavTVRadioAll_SelectedIndexChanged(object sender, EventArgs e)
        {
            Settings.FavTVRadioAll = (string)cbFavTVRadioAll.SelectedItem;
            ShowChannelsAndStations();
        }

        private void lbChannelsAndStations_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With several rows selected this is the first of them; with none it is null.
            clsRowInChannelOrStationTable row = (clsRowInChannelOrStationTable)lbChannelsAndStations.SelectedItem;

            // Only a single selection plays; two or more pass their count, and the tests expect
            // Add with Delete enabled then.
            if (lbChannelsAndStations.SelectedItems.Count == 1)
            {
                axWindowsMediaPlayer.URL = row.ChannelOrStationUrl;
                // Kept by name, which the constructor matches with FindStringExact on the next
                // start.
                Settings.ChannelOrStation = row.ChannelOrStationName;
                ucEditControls.UpdateControls(1, row.TVOrRadio, row.ChannelOrStationName, row.ChannelOrStationUrl);
            }
            else
                ucEditControls.UpdateControls(lbChannelsAndStations.SelectedItems.Count, "", "", "");

            tsmiFavorites.Image = CheckedImage(row != null && row.IsInFavorites);
        }

        /// <summary>
        /// With Alpha TV, Beta FM and Gamma, adding Delta lists it between Beta FM and Gamma,
        /// because the table keeps name order.
        /// </summary>
        private void ucEditControls_OnAddButtonPressed(string tvOrRadio, string channelOrStationName, string channelOrStationUrl)
        {
            // Add returns false for a name already present, and then nothing changes.
            if (mChannelOrStationTablePointer.ChannelOrStationTable.Add(new clsRowInChannelOrStationTable(tvOrRadio, channelOrStationName, channelOrStationUrl, false)))
            {
                // Saved before the refill; the refill drops the selection, so the strip ends in
                // Add mode.
                mChannelOrStationTablePointer.SaveTxt();
                ShowChannelsAndStations();
            }
        }

        /// <summary>
        /// The strip is in Update mode only while one entry is selected. The row changes in place,
        /// so its favourite flag stays.
        /// </summary>
        private void ucEditControls_OnUpdateButtonPressed(string tvOrRadio, string channelOrStationName, string channelOrStationUrl)
        {
            clsRowInChannelOrStationTable row = (clsRowInChannelOrStationTable)lbChannelsAndStations.SelectedItem;

            row.TVOrRadio = tvOrRadio;
            row.ChannelOrStationName = channelOrStationName;
            row.ChannelOrStationUrl = channelOrStationUrl;
            // A renamed row keeps its old place until sorted: renaming Alpha TV to Zeta moves it
            // from first to last.
            mChannelOrStationTablePointer.ChannelOrStationTable.Sort();
            mChannelOrStationTablePointer.SaveTxt();
            ShowChannelsAndStations();
        }

        private void ucEditControls_OnDeleteButtonPressed()
        {
            // Rows leave the table only; the list items stay until the refill, so SelectedItems is
            // not changed while it is walked.
            foreach (clsRowInChannelOrStationTable row in lbChannelsAndStations.SelectedItems)
                mChannelOrStationTablePointer.ChannelOrStationTable.Remove(row);
            mChannelOrStationTablePointer.SaveTxt();
            ShowChannelsAndStations();
        }

        private void tsmiFavorites_Click(object sender, EventArgs e)
        {
            // Each row flips on its own: favourite Alpha TV and plain Beta FM become 0 and 1.
            foreach (clsRowInChannelOrStationTable row in lbChannelsAndStations.SelectedItems)
                row.IsInFavorites = !row.IsInFavorites;
            // The list is not refilled, so under the Fav filter a row just turned off stays shown
            // until the next refill.
            mChannelOrStationTablePointer.SaveTxt();

            // The tick follows the first selected row only.
            tsmiFavorites.Image = CheckedImage(lbChannelsAndStations.SelectedItem != null && ((clsRowInChannelOrStationTable)lbChannelsAndStations.SelectedItem).IsInFavorites);
        }

        private void tsmiImport_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The error form blocks until closed; the list is refilled either way, from
                    // whatever the table then holds.
                    if (!mChannelOrStationTablePointer.Import(openFileDialog.FileName))
                        new ErrorMessageForm("* Import failed: " + openFileDialog.FileName);
                    ShowChannelsAndStations();
                }
            }
        }

        private void tsmiExport_Click(object sender, EventArgs e)
        {
            // The dialog asks before an existing file is replaced.
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                if (saveFileDialog.ShowDialog(this) == DialogResult.OK && !mChannelOrStationTablePointer.Export(saveFileDialog.FileName))
                    new ErrorMessageForm("* Export failed: " + saveFileDialog.FileName);
            }
        }

        private void tsmiAlwaysOnTop_Click(object sender, EventArgs e)
        {
            // Settings changes first, and TopMost and the tick follow it, so the three stay in
            // step.
            Settings.AlwaysOnTop = !Settings.AlwaysOnTop;
            TopMost = Settings.AlwaysOnTop;
            tsmiAlwaysOnTop.Image = CheckedImage(TopMost);
        }

        private void tsmiRunAtStartup_Click(object sender, EventArgs e)
        {
            Settings.RunAtStartup = !Settings.RunAtStartup;
            tsmiRunAtStartup.Image = CheckedImage(Settings.RunAtStartup);
        }

        private void tsmiChannelPanel_Click(object sender, EventArgs e)
        {
            Settings.Visible = !Settings.Visible;
            pChannelPanel.Visible = Settings.Visible;
            tsmiChannelPanel.Image = CheckedImage(Settings.Visible);
        }

        private void MainFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Location = Location;
            Settings.Size = Size;
        }

        #endregion

        #region Designer

        private System.Windows.Forms.MenuStrip msMain;
        private System.Windows.Forms.ToolStripMenuItem tsmiList;
        private System.Windows.Forms.ToolStripMenuItem tsmiImport;
        private System.Windows.Forms.ToolStripMenuItem tsmiExport;
        private System.Windows.Forms.ToolStripMenuItem tsmiFavorites;
        private System.Windows.Forms.ToolStripMenuItem tsmiOptions;
        private System.Windows.Forms.ToolStripMenuItem tsmiAlwaysOnTop;
        private System.Windows.Forms.ToolStripMenuItem tsmiRunAtStartup;
        private System.Windows.Forms.ToolStripMenuItem tsmiChannelPanel;
        private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer;
        private System.Windows.Forms.Panel pChannelPanel;
        private System.Windows.Forms.ComboBox cbFavTVRadioAll;
        private System.Windows.Forms.ListBox lbChannelsAndStations;
        private WebTV.ucEditControls ucEditControls;

        /// <summary>
        /// The player is added to Controls first and so docks last, filling the space the bottom
        /// panel and top menu leave.
        /// </summary>
        private void InitializeComponent()
        {
            this.msMain = new System.Windows.Forms.MenuStrip();
            this.tsmiList = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiImport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFavorites = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAlwaysOnTop = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRunAtStartup = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiChannelPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.axWindowsMediaPlayer = new AxWMPLib.AxWindowsMediaPlayer();
            this.pChannelPanel = new System.Windows.Forms.Panel();
            this.cbFavTVRadioAll = new System.Windows.Forms.ComboBox();
            this.lbChannelsAndStations = new System.Windows.Forms.ListBox();
            this.ucEditControls = new WebTV.ucEditControls();
            this.msMain.SuspendLayout();
            this.pChannelPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // msMain
            // 
            this.msMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiList,
            this.tsmiOptions});
            this.msMain.Location = new System.Drawing.Point(0, 0);
            this.msMain.Name = "msMain";
            this.msMain.Size = new System.Drawing.Size(336, 24);
            this.msMain.TabIndex = 0;
            // 
            // tsmiList
            // 
            this.tsmiList.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiImport,
            this.tsmiExport,
            this.tsmiFavorites});
            this.tsmiList.Name = "tsmiList";
            this.tsmiList.Text = "List";
            // 
            // tsmiImport
            // 
            this.tsmiImport.Image = global::WebTV.Properties.Resources.open;
            this.tsmiImport.Name = "tsmiImport";
            this.tsmiImport.Text = "Import...";
            this.tsmiImport.Click += new System.EventHandler(this.tsmiImport_Click);
            // 
            // tsmiExport
            // 
            this.tsmiExport.Name = "tsmiExport";
            this.tsmiExport.Text = "Export...";
            this.tsmiExport.Click += new System.EventHandler(this.tsmiExport_Click);
            // 
            // tsmiFavorites
            // 
            this.tsmiFavorites.Image = global::WebTV.Properties.Resources._unchecked;
            this.tsmiFavorites.Name = "tsmiFavorites";
            this.tsmiFavorites.Text = "Favorite";
            this.tsmiFavorites.Click += new System.EventHandler(this.tsmiFavorites_Click);
            // 
            // tsmiOptions
            // 
            this.tsmiOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAlwaysOnTop,
            this.tsmiRunAtStartup,
            this.tsmiChannelPanel});
            this.tsmiOptions.Name = "tsmiOptions";
            this.tsmiOptions.Text = "Options";
            // 
            // tsmiAlwaysOnTop
            // 
            this.tsmiAlwaysOnTop.Name = "tsmiAlwaysOnTop";
            this.tsmiAlwaysOnTop.Text = "Always On Top";
            this.tsmiAlwaysOnTop.Click += new System.EventHandler(this.tsmiAlwaysOnTop_Click);
            // 
            // tsmiRunAtStartup
            // 
            this.tsmiRunAtStartup.Name = "tsmiRunAtStartup";
            this.tsmiRunAtStartup.Text = "Run At Startup";
            this.tsmiRunAtStartup.Click += new System.EventHandler(this.tsmiRunAtStartup_Click);
            // 
            // tsmiChannelPanel
            // 
            this.tsmiChannelPanel.Name = "tsmiChannelPanel";
            this.tsmiChannelPanel.Text = "Channel Panel";
            this.tsmiChannelPanel.Click += new System.EventHandler(this.tsmiChannelPanel_Click);
            // 
            // axWindowsMediaPlayer
            // 
            this.axWindowsMediaPlayer.BackColor = System.Drawing.Color.Black;
            this.axWindowsMediaPlayer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axWindowsMediaPlayer.ForeColor = System.Drawing.Color.White;
            this.axWindowsMediaPlayer.Name = "axWindowsMediaPlayer";
            this.axWindowsMediaPlayer.TabIndex = 1;
            // 
            // pChannelPanel
            // 
            this.pChannelPanel.Controls.Add(this.lbChannelsAndStations);
            this.pChannelPanel.Controls.Add(this.ucEditControls);
            this.pChannelPanel.Controls.Add(this.cbFavTVRadioAll);
            this.pChannelPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pChannelPanel.Name = "pChannelPanel";
            this.pChannelPanel.Size = new System.Drawing.Size(336, 170);
            this.pChannelPanel.TabIndex = 2;
            // 
            // cbFavTVRadioAll
            // 
            this.cbFavTVRadioAll.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbFavTVRadioAll.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFavTVRadioAll.FormattingEnabled = true;
            this.cbFavTVRadioAll.Items.AddRange(new object[] {
            "Fav",
            "TV",
            "Radio",
            "All"});
            this.cbFavTVRadioAll.Name = "cbFavTVRadioAll";
            this.cbFavTVRadioAll.TabIndex = 0;
            this.cbFavTVRadioAll.SelectedIndexChanged += new System.EventHandler(this.cbFavTVRadioAll_SelectedIndexChanged);
            // 
            // lbChannelsAndStations
            // 
            this.lbChannelsAndStations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbChannelsAndStations.FormattingEnabled = true;
            this.lbChannelsAndStations.Name = "lbChannelsAndStations";
            this.lbChannelsAndStations.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbChannelsAndStations.TabIndex = 1;
            this.lbChannelsAndStations.SelectedIndexChanged += new System.EventHandler(this.lbChannelsAndStations_SelectedIndexChanged);
            // 
            // ucEditControls
            // 
            this.ucEditControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ucEditControls.Name = "ucEditControls";
            this.ucEditControls.TabIndex = 2;
            this.ucEditControls.OnAddButtonPressed += new WebTV.ucEditControls.AddUpdateHandler(this.ucEditControls_OnAddButtonPressed);
            this.ucEditControls.OnUpdateButtonPressed += new WebTV.ucEditControls.AddUpdateHandler(this.ucEditControls_OnUpdateButtonPressed);
            this.ucEditControls.OnDeleteButtonPressed += new WebTV.ucEditControls.DeleteHandler(this.ucEditControls_OnDeleteButtonPressed);
            // 
            // MainFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(336, 332);
            this.Controls.Add(this.axWindowsMediaPlayer);
            this.Controls.Add(this.pChannelPanel);
            this.Controls.Add(this.msMain);
            this.MainMenuStrip = this.msMain;
            this.Name = "MainFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Web TV";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFrm_FormClosing);
            this.msMain.ResumeLayout(false);
            this.msMain.PerformLayout();
            this.pChannelPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
