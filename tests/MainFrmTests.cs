/*
 * Drives MainFrm through its real controls, found by name, and checks what the window shows and
 * what lands in the list file and the registry. The constructor writes a three-row list file and
 * clears the settings key. Start closes any earlier form, so that its FormClosing stores the
 * window place, then builds and shows a new one. Helpers fill the edit strip and press its button,
 * read the list's shown texts, and reach menu items through the menu strip.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using WebTV;
using Xunit;

// The tests share the registry and the list file.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the user does in the window, through MainFrm as Program builds it. Each test starts from a
/// fresh list file and an empty settings key.
/// </summary>
public class MainFrmTests : IDisposable
{
    public static readonly string ListFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SoftCollection Web TV\ChannelsAndStations.lst";

    private MainFrm mMainFrm;

    public MainFrmTests()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(ListFile));
        // Fields are flag, type, name and URL, split by semicolons; only Alpha TV is a favourite.
        File.WriteAllText(ListFile, "1; TV; Alpha TV; http://alpha\n0; Radio; Beta FM; http://beta\n0; TV; Gamma; http://gamma\n");
        // false means no exception if the key is absent; the next line leaves an empty product
        // key, so a test that stores nothing sees the defaults.
        Registry.CurrentUser.DeleteSubKeyTree(@"Software\WebTV", false);
        Registry.CurrentUser.CreateSubKey(@"Software\WebTV\WebTV");
    }

    public void Dispose()
    {
        // Closing runs FormClosing, which stores Location and Size; the next constructor clears
        // them.
        if (mMainFrm != null)
            mMainFrm.Close();
    }

    private MainFrm Start()
    {
        if (mMainFrm != null)
            mMainFrm.Close();
        mMainFrm = new MainFrm();
        // Control.Visible reads false while the form is hidden, so the panel and player checks
        // need the form shown.
        mMainFrm.Show();
        return mMainFrm;
    }

    private T Find<T>(string name) where T : Control
    {
        // Searches nested controls too, as the list and edit strip sit inside the panel; Single
        // fails on a missing or repeated name.
        return (T)mMainFrm.Controls.Find(name, true).Single();
    }

    private ToolStripMenuItem MenuItem(string name)
    {
        // Menu items are not controls, so they come from the top-level items' drop-downs rather
        // than Controls.Find.
        return Find<MenuStrip>("msMain").Items.Cast<ToolStripMenuItem>().SelectMany(menu => menu.DropDownItems.Cast<ToolStripMenuItem>()).Single(item => item.Name == name);
    }

    private string[] Shown()
    {
        return Find<ListBox>("lbChannelsAndStations").Items.Cast<object>().Select(item => item.ToString()).ToArray();
    }

    private void Press(string tvOrRadio, string channelOrStationName, string channelOrStationUrl)
    {
        // A null item clears the type choice, which the empty-fields test relies on.
        Find<ComboBox>("cbTVOrRadio").SelectedItem = tvOrRadio;
        Find<TextBox>("tbChannelOrStationName").Text = channelOrStationName;
        Find<TextBox>("tbChannelOrStationUrl").Text = channelOrStationUrl;
        Find<Button>("bAddUpdate").PerformClick();
    }

    [Fact]
    public void StartShowsTheListFileAtTheStoredPlaceInAddMode()
    {
        Settings.Location = new Point(40, 50);
        Settings.Size = new Size(700, 420);
        Settings.AlwaysOnTop = false;
        Settings.Visible = false;

        Start();

        Assert.Equal(new[] { "Alpha TV", "Beta FM", "Gamma" }, Shown());
        Assert.Equal(new Point(40, 50), mMainFrm.Location);
        Assert.Equal(new Size(700, 420), mMainFrm.Size);
        Assert.False(mMainFrm.TopMost);
        Assert.False(Find<Panel>("pChannelPanel").Visible);
        Assert.Equal("Add", Find<Button>("bAddUpdate").Text);
    }

    [Fact]
    public void StartWithNothingStoredUsesTheDefaults()
    {
        Start();

        Assert.Equal(new Size(352, 370), mMainFrm.Size);
        Assert.True(mMainFrm.TopMost);
        Assert.True(Find<Panel>("pChannelPanel").Visible);
        Assert.Equal("All", Find<ComboBox>("cbFavTVRadioAll").SelectedItem);
    }

    [Fact]
    public void FilterShowsItsEntriesAndIsRestored()
    {
        Start();
        ComboBox filter = Find<ComboBox>("cbFavTVRadioAll");

        filter.SelectedItem = "Fav";
        Assert.Equal(new[] { "Alpha TV" }, Shown());
        filter.SelectedItem = "Radio";
        Assert.Equal(new[] { "Beta FM" }, Shown());
        filter.SelectedItem = "TV";
        Assert.Equal(new[] { "Alpha TV", "Gamma" }, Shown());

        Start();
        Assert.Equal("TV", Find<ComboBox>("cbFavTVRadioAll").SelectedItem);
        Assert.Equal(new[] { "Alpha TV", "Gamma" }, Shown());
    }

    [Fact]
    public void SelectingOneEntryPlaysItAndTheNextStartPlaysItAgain()
    {
        Start();
        ListBox list = Find<ListBox>("lbChannelsAndStations");

        // Under All, index 1 is Beta FM; selecting it alone plays it, fills the fields and
        // switches to Update.
        list.SelectedIndex = 1;
        Assert.Equal("http://beta", Find<AxWMPLib.AxWindowsMediaPlayer>("axWindowsMediaPlayer").URL);
        Assert.Equal("Update", Find<Button>("bAddUpdate").Text);
        Assert.Equal("Beta FM", Find<TextBox>("tbChannelOrStationName").Text);

        // With two rows selected the strip returns to Add, and Delete stays enabled.
        list.SetSelected(2, true);
        Assert.Equal("Add", Find<Button>("bAddUpdate").Text);
        Assert.True(Find<Button>("bDelete").Enabled);

        Start();
        Assert.Equal("Beta FM", Find<ListBox>("lbChannelsAndStations").SelectedItem.ToString());
        Assert.Equal("http://beta", Find<AxWMPLib.AxWindowsMediaPlayer>("axWindowsMediaPlayer").URL);
    }

    [Fact]
    public void AddSavesANewNameAndIgnoresAPresentOne()
    {
        Start();

        // Delta sorts between Beta FM and Gamma, and a new row is saved with flag 0.
        Press("Radio", "Delta", "http://delta");
        Assert.Equal(new[] { "Alpha TV", "Beta FM", "Delta", "Gamma" }, Shown());
        Assert.Contains("0; Radio; Delta; http://delta", File.ReadAllLines(ListFile));

        // Gamma is present, so the file keeps four lines and the old URL.
        Press("TV", "Gamma", "http://other");
        Assert.Equal(4, File.ReadAllLines(ListFile).Length);
        Assert.DoesNotContain("http://other", File.ReadAllText(ListFile));
    }

    [Fact]
    public void AddWithEmptyFieldsListsEachProblemAndChangesNothing()
    {
        Start();
        string[] lines = null;
        // The error form's constructor blocks Press in ShowDialog; a WinForms timer still ticks in
        // that modal loop, so it reads the message and closes the dialog.
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += delegate
        {
            Form errorMessageForm = Application.OpenForms.OfType<ErrorMessageForm>().FirstOrDefault();
            if (errorMessageForm != null)
            {
                timer.Stop();
                // Splitting on CR and LF with empties dropped keeps the check free of the
                // line-break style.
                lines = ((TextBox)errorMessageForm.Controls.Find("tbErrorMessage", true).Single()).Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                errorMessageForm.Close();
            }
        };
        timer.Start();

        Press(null, "", "");

        Assert.Equal(new[] { "* Select: TV Or Radio", "* Channel Or Station Name must not be empty", "* Channel Or Station Url must not be empty" }, lines);
        Assert.Equal(3, Shown().Length);
    }

    [Fact]
    public void UpdateChangesTheSelectedRowAndKeepsItsFavouriteFlag()
    {
        Start();
        // Alpha TV, the favourite, is selected, so the strip is in Update mode.
        Find<ListBox>("lbChannelsAndStations").SelectedIndex = 0;

        Press("Radio", "Zeta", "http://zeta");

        // As Zeta the row sorts last, on the third file line, and keeps its flag 1.
        Assert.Equal(new[] { "Beta FM", "Gamma", "Zeta" }, Shown());
        Assert.Equal("1; Radio; Zeta; http://zeta", File.ReadAllLines(ListFile)[2]);
    }

    [Fact]
    public void DeleteRemovesEverySelectedEntry()
    {
        Start();
        ListBox list = Find<ListBox>("lbChannelsAndStations");
        list.SetSelected(0, true);
        list.SetSelected(2, true);

        Find<Button>("bDelete").PerformClick();

        Assert.Equal(new[] { "Beta FM" }, Shown());
        Assert.Equal(new[] { "0; Radio; Beta FM; http://beta" }, File.ReadAllLines(ListFile));
        Assert.Equal("Add", Find<Button>("bAddUpdate").Text);
    }

    [Fact]
    public void FavouriteTogglesTheSelectedEntriesAndSaves()
    {
        Start();
        ListBox list = Find<ListBox>("lbChannelsAndStations");
        list.SetSelected(0, true);
        list.SetSelected(1, true);

        // Alpha TV was a favourite and Beta FM not, so both flip; unselected Gamma keeps 0.
        MenuItem("tsmiFavorites").PerformClick();

        Assert.Equal(new[] { "0; TV; Alpha TV; http://alpha", "1; Radio; Beta FM; http://beta", "0; TV; Gamma; http://gamma" }, File.ReadAllLines(ListFile));
    }

    [Fact]
    public void ImportReplacesTheListAndTheNextStartShowsIt()
    {
        string fileName = Path.GetTempFileName();
        File.WriteAllText(fileName, "0; Radio; Imported; http://imported\n");

        // Fresh pointers, not the form, are used here; a missing file gives false.
        Assert.False(new clsChannelOrStationTablePointer().Import(fileName + ".missing"));
        Assert.True(new clsChannelOrStationTablePointer().Import(fileName));

        // A successful import copies the text unchanged to the list file, which the next Start
        // shows.
        Assert.Equal(File.ReadAllText(fileName), File.ReadAllText(ListFile));
        Start();
        Assert.Equal(new[] { "Imported" }, Shown());
    }

    [Fact]
    public void ExportReplacesAnExistingFile()
    {
        string fileName = Path.GetTempFileName();
        File.WriteAllText(fileName, "old");

        Assert.True(new clsChannelOrStationTablePointer().Export(fileName));
        // A path under a file cannot be created; Export reports false there rather than throwing.
        Assert.False(new clsChannelOrStationTablePointer().Export(Path.Combine(fileName, "under a file.lst")));

        Assert.Equal(File.ReadAllText(ListFile), File.ReadAllText(fileName));
    }

    [Fact]
    public void OptionsToggleTheirSettings()
    {
        Start();

        MenuItem("tsmiAlwaysOnTop").PerformClick();
        Assert.False(mMainFrm.TopMost);
        Assert.False(Settings.AlwaysOnTop);

        MenuItem("tsmiChannelPanel").PerformClick();
        Assert.False(Find<Panel>("pChannelPanel").Visible);
        Assert.True(Find<AxWMPLib.AxWindowsMediaPlayer>("axWindowsMediaPlayer").Visible);
        Assert.False(Settings.Visible);

        RegistryKey run = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
        MenuItem("tsmiRunAtStartup").PerformClick();
        // The entry is named WebTV and holds the executable's path; the second click deletes it.
        Assert.Equal(Application.ExecutablePath, run.GetValue("WebTV"));
        MenuItem("tsmiRunAtStartup").PerformClick();
        Assert.Null(run.GetValue("WebTV"));
    }

    [Fact]
    public void ClosingKeepsTheWindowPlaceForTheNextStart()
    {
        Start();
        // The next Start closes this form, whose FormClosing stores these values.
        mMainFrm.Location = new Point(70, 80);
        mMainFrm.Size = new Size(500, 450);

        Start();

        Assert.Equal(new Point(70, 80), mMainFrm.Location);
        Assert.Equal(new Size(500, 450), mMainFrm.Size);
    }
}
