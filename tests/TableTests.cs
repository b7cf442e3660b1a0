/*
 * Works on clsChannelOrStationTablePointer directly, without the form. TwoRows builds a new table
 * with a favourite TV row and a plain Radio row, added out of name order. Rows flattens each row
 * to flag, type, name and URL, so whole tables compare as strings. The file tests write the same
 * list file that MainFrmTests uses.
 */
using System.IO;
using System.Linq;
using WebTV;
using Xunit;

/// <summary>
/// The table's rules and the list file's two formats.
/// </summary>
public class TableTests
{
    private static string[] Rows(clsChannelOrStationTablePointer pointer)
    {
        return pointer.ChannelOrStationTable.GetRowsInChannelOrStationTable().Select(row => row.IsInFavorites + "|" + row.TVOrRadio + "|" + row.ChannelOrStationName + "|" + row.ChannelOrStationUrl).ToArray();
    }

    private static clsChannelOrStationTablePointer TwoRows()
    {
        clsChannelOrStationTablePointer pointer = new clsChannelOrStationTablePointer();
        pointer.CreateNew();
        // The semicolon inside this URL checks that the text format keeps everything after the
        // third separator.
        pointer.ChannelOrStationTable.Add(new clsRowInChannelOrStationTable("TV", "Beta", "http://beta;type=mp3", true));
        pointer.ChannelOrStationTable.Add(new clsRowInChannelOrStationTable("Radio", "Alpha", "http://alpha", false));
        return pointer;
    }

    [Fact]
    public void AddRejectsAPresentNameAndKeepsNameOrderAndRemoveGoesByName()
    {
        clsChannelOrStationTable table = TwoRows().ChannelOrStationTable;

        // Beta is present, so this differing Beta is refused, and the order is by name even though
        // Beta came first.
        Assert.False(table.Add(new clsRowInChannelOrStationTable("Radio", "Beta", "http://other", false)));
        Assert.Equal(new[] { "Alpha", "Beta" }, table.GetRowsInChannelOrStationTable().Select(row => row.ChannelOrStationName));

        // Remove matches by name alone, so a bare Alpha removes the row and a second try finds
        // none.
        Assert.True(table.Remove(new clsRowInChannelOrStationTable("", "Alpha", "", false)));
        Assert.False(table.Remove(new clsRowInChannelOrStationTable("", "Alpha", "", false)));
        Assert.Equal(new[] { "Beta" }, table.GetRowsInChannelOrStationTable().Select(row => row.ChannelOrStationName));
    }

    [Fact]
    public void LoadTxtSkipsMalformedLinesAndReadsTheFavouriteFlag()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(MainFrmTests.ListFile));
        File.WriteAllText(MainFrmTests.ListFile, "1; TV; One; http://one\nno fields\n0; Radio; Two\n0; TV; Three; http://a;b\n0;; Four; http://four\n0; Radio; Five; http://five\n");
        clsChannelOrStationTablePointer pointer = new clsChannelOrStationTablePointer();

        pointer.LoadTxt();

        // Of the six lines, the fieldless, three-field and empty-type ones are dropped; the rest
        // sort by name.
        Assert.Equal(new[] { "False|Radio|Five|http://five", "True|TV|One|http://one", "False|TV|Three|http://a;b" }, Rows(pointer));
    }

    [Fact]
    public void BothFormatsGiveBackTheSavedRows()
    {
        clsChannelOrStationTablePointer pointer = TwoRows();
        clsChannelOrStationTablePointer text = new clsChannelOrStationTablePointer();
        clsChannelOrStationTablePointer xml = new clsChannelOrStationTablePointer();

        pointer.SaveTxt();
        text.LoadTxt();
        // Save and Load are the second format and use the same file, as the last lines show.
        Assert.True(pointer.Save());
        Assert.True(xml.Load());

        Assert.Equal(Rows(pointer), Rows(text));
        Assert.Equal(Rows(pointer), Rows(xml));

        // A file that does not read as the table is closed again, so it can be saved over.
        File.WriteAllText(MainFrmTests.ListFile, "not a table");
        Assert.False(xml.Load());
        Assert.True(pointer.Save());
    }
}
