/*
 * UI tests that drive a live viewer window over temporary log files. Each test opens a file, waits
 * for the grid to fill, clicks menu items by name, and checks what the grid, the bottom tabs and
 * the shared parser configuration show. A dialog is answered by a handler passed to
 * Viewer.OnDialog before the click that opens it. Parser definitions and preferences live in the
 * AppConfig singleton that all tests share, so each test here that adds parsers removes them
 * again, in a finally block or through a disposable.
 */
using System.Linq;
using System.Windows.Forms;
using Bellavex.LogParser;
using TelsaRio.UI;
using Xunit;

namespace TelsaRio.Tests
{
    public class ParserAndFeatureTests
    {
        /// <summary>
        /// Returns the header texts of the data columns only, skipping the columns before
        /// ColOffsetFirstData. The blank parser therefore yields one header and the NLog parser
        /// four.
        /// </summary>
        static string[] Headers(LogFileGridForm gridForm) =>
            gridForm.GridCtrl.DataGridView.Columns.Cast<DataGridViewColumn>().Skip(gridForm.GridCtrl.ColOffsetFirstData).Select(c => c.HeaderText).ToArray();

        [Fact]
        public void LinePropertiesFollowTheSelectedLine()
        {
            // Makes the NLog parser the default for this block, so the file opens split into the
            // pattern's four fields instead of one raw column.
            using (TestFiles.DefaultNLogParser())
            using (var viewer = new Viewer(TestFiles.Write(TestFiles.NLogLines)))
            {
                // The wait covers all five written lines, including the continuation line that has
                // no separators.
                var grid = viewer.WaitForRows(5).GridCtrl;
                viewer.Click("tsmiViewLineProperties");
                Assert.Equal("Line Properties", viewer.BottomTabs.SelectedTab.Text);
                var list = Viewer.Controls(viewer.BottomTabs.SelectedTab).OfType<ListView>().Single();
                // Row 1 is the second written line, so the properties list should show its four
                // fields, cut at the '|' separators.
                grid.Selection.SelectRowAndScrollIntoView(1);
                Viewer.Pump();
                Assert.Equal(new[] { "longdate=2024-01-02 10:00:01.5000", "level=WARN", "logger=App.Disk", "message=disk low" },
                    list.Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + "=" + i.SubItems[1].Text));

                // Right-clicking row 2 at the fourth data column and choosing Properties moves the
                // list to that row. Its last item is then the message field of the third line.
                Viewer.RightClickCell(viewer.Active, 2, grid.ColOffsetFirstData + 3);
                Viewer.ClickGridMenu(viewer.Active, "tsmiProperties");
                Assert.Equal("message=failed beta", list.Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + "=" + i.SubItems[1].Text).Last());

                // a column without a name has the grid's name for it
                viewer.Click("tsbViewUseBlankParser");
                // Changing the parser rebuilds the grid asynchronously, so the headers are polled
                // rather than checked at once.
                Viewer.WaitFor(() => Headers(viewer.Active).Length == 1, "the blank parser");
                grid.Selection.SelectRowAndScrollIntoView(1);
                Viewer.Pump();
                // With one unnamed column the key is Column1 and the value is the whole raw line.
                Assert.Equal("Column1=" + TestFiles.NLogLines[1], list.Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + "=" + i.SubItems[1].Text).Single());
            }
        }

        [Fact]
        public void FeatureTabsFloatWhenUnpinnedAndComeBackAtStart()
        {
            var path = TestFiles.Write("a");
            using (var viewer = new Viewer(path))
            {
                var manager = viewer.Form.FeatureFormsManager;
                // Closing Find and Chart first leaves Line Properties as the only bottom tab,
                // which the final tab assertion relies on.
                foreach (var name in new[] { LogViewerFeatureFormsManager.Find, LogViewerFeatureFormsManager.Chart })
                {
                    manager[name].Close();
                }
                viewer.Click("tsbViewLineProperties");
                var lineProperties = manager[LogViewerFeatureFormsManager.LineProperties];
                // The first Toggle unpins the tab into a popup and records ModelessLine in the
                // shared preferences. The second Toggle docks it back as a tab.
                lineProperties.Toggle();
                Assert.True(AppConfig.Instance.AppPreferencesConfig.ModelessLine);
                Assert.True(lineProperties.IsPopupVisible());
                Assert.False(lineProperties.IsTabVisible());
                lineProperties.Toggle();
                Assert.True(lineProperties.IsTabVisible());
                Assert.Equal(new[] { "Line Properties" }, viewer.BottomTabs.TabPages.Cast<TabPage>().Select(t => t.Text));
            }

            // A second viewer on the same file reads the saved layout, so at start it shows only
            // Line Properties.
            using (var viewer = new Viewer(path))
            {
                Assert.Equal(new[] { "Line Properties" }, viewer.BottomTabs.TabPages.Cast<TabPage>().Select(t => t.Text));
                var manager = viewer.Form.FeatureFormsManager;
                // Showing Find and Chart again puts the layout back for viewers opened later,
                // since the layout is kept across viewers.
                manager[LogViewerFeatureFormsManager.Find].Show();
                manager[LogViewerFeatureFormsManager.Chart].Show();
            }
        }

        [Fact]
        public void ParsersDialogUsesSetsDefaultAndDeletesParsers()
        {
            var parsers = AppConfig.Instance.ParserDefinitions;
            var nlog = TestFiles.NLogParser();
            nlog.ParserName = "nlog";
            // Passing false adds the parser without making it the default, so the file opens with
            // the blank parser and one Column1 header.
            parsers.SetParserDefinition(nlog, false);
            try
            {
                using (var viewer = new Viewer(TestFiles.Write(TestFiles.NLogLines)))
                {
                    var gridForm = viewer.WaitForRows(5);
                    Assert.Equal(new[] { "Column1" }, Headers(gridForm));
                    // Selects "nlog", sets it as the default and applies it to the open file. The
                    // dialog opens only on the menu click below.
                    Viewer.OnDialog<ParsersForm>(dialog =>
                    {
                        Viewer.Controls(dialog).OfType<ListBox>().Single().SelectedItem = "nlog";
                        Viewer.Button(dialog, "buttonSetDefault").PerformClick();
                        Viewer.Button(dialog, "buttonUse").PerformClick();
                    });
                    viewer.Click("tsmiViewParsers");
                    Viewer.WaitFor(() => Headers(viewer.Active).Length == 4, "the parser's columns");
                    Assert.Equal(new[] { "longdate", "level", "logger", "message" }, Headers(viewer.Active));
                    // The default chosen in the dialog is written to the shared definitions, not
                    // just to the open file.
                    Assert.Equal("nlog", parsers.DefaultParserName);

                    viewer.Click("tsbViewUseBlankParser");
                    Viewer.WaitFor(() => Headers(viewer.Active).Length == 1, "the blank parser");
                    // After switching back, row 1 column 0 holds the second written line unsplit.
                    Assert.Equal(TestFiles.NLogLines[1], viewer.Active.LogFile.LogLines.RowColumnValue(1, 0, -1));
                }

                // without a file the dialog only manages the parsers
                using (var viewer = new Viewer())
                {
                    Viewer.OnDialog<ParsersForm>(dialog =>
                    {
                        // With no file open there is nothing to apply a parser to, so Use is
                        // hidden.
                        Assert.False(Viewer.Button(dialog, "buttonUse").Visible);
                        Viewer.Controls(dialog).OfType<ListBox>().Single().SelectedItem = "nlog";
                        Viewer.Button(dialog, "buttonDelete").PerformClick();
                        Viewer.Button(dialog, "buttonCancel").PerformClick();
                    });
                    viewer.Click("tsbViewParsers");
                    // Deleting "nlog" leaves only the built-in empty parser. Because "nlog" was
                    // the default, the default name is cleared as well.
                    Assert.Equal(new[] { ParserDefinitions.EmptyParserName }, parsers.Parsers.Select(p => p.ParserName));
                    Assert.Equal(string.Empty, parsers.DefaultParserName);
                }
            }
            finally
            {
                // Runs even when an assertion fails, so the shared definitions never carry test
                // parsers into other tests.
                parsers.RemoveAllParserDefinitions();
                parsers.DefaultParserName = string.Empty;
            }
        }

        [Fact]
        public void WizardCreatesAParserCheckedAgainstTheFile()
        {
            var parsers = AppConfig.Instance.ParserDefinitions;
            try
            {
                using (var viewer = new Viewer(TestFiles.Write(TestFiles.NLogLines)))
                {
                    viewer.WaitForRows(5);
                    // The wizard's messages are captured inside the handler and asserted after the
                    // dialog has closed.
                    string noName = null, mismatch = null, badFormat = null;
                    Viewer.OnDialog<ParsersForm>(dialog => Viewer.Button(dialog, "buttonNew").PerformClick());
                    Viewer.OnDialog<ParserWizard>(wizard =>
                    {
                        // Finish with no name entered is refused and sets the name message.
                        Viewer.Button(wizard, "buttonFinish").PerformClick();
                        noName = wizard.Message;
                        var name = Viewer.Controls(wizard).Single(c => c.Name == "textBoxName");
                        name.Text = "wizard nlog";
                        ((ComboBox)Viewer.Controls(wizard).Single(c => c.Name == "comboBoxType")).SelectedIndex = 1;
                        Viewer.Button(wizard, "buttonNext").PerformClick();
                        // This pattern expects bracketed levels, which none of the log lines have,
                        // so Finish reports a mismatch.
                        Viewer.Controls(wizard).Single(c => c.Name == "textBoxPattern").Text = "[${level}] ${message}";
                        Viewer.Button(wizard, "buttonFinish").PerformClick();
                        mismatch = wizard.Message;
                        // The real NLog layout matches. Next moves on to the page holding the
                        // date-time format.
                        Viewer.Controls(wizard).Single(c => c.Name == "textBoxPattern").Text = TestFiles.NLogPattern;
                        Viewer.Button(wizard, "buttonNext").PerformClick();
                        var format = Viewer.Controls(wizard).Single(c => c.Name == "textBoxDateTimeFormat");
                        // This format cannot read a value such as "2024-01-02 10:00:00.0000", so
                        // Finish is refused with the date-time message.
                        format.Text = "dd/MM/yyyy HH:mm";
                        Viewer.Button(wizard, "buttonFinish").PerformClick();
                        badFormat = wizard.Message;
                        // Four fraction digits match the longdate values, so this Finish saves the
                        // parser and applies it.
                        format.Text = "yyyy-MM-dd HH:mm:ss.ffff";
                        Viewer.Button(wizard, "buttonFinish").PerformClick();
                    });
                    // Opens the parsers dialog, whose New button starts the wizard handled above.
                    viewer.Click("tsbViewParsers");

                    Assert.Equal("Enter a name for your parser.", noName);
                    Assert.StartsWith("Your parser does not match this line of the log file", mismatch);
                    Assert.Equal(ParserConverter.ValidationMessage_DateTimeFormat, badFormat);
                    Viewer.WaitFor(() => Headers(viewer.Active).Length == 4, "the new parser's columns");
                    Assert.Equal("wizard nlog", viewer.Active.LogFile.LogLines.ParserDef.ParserName);
                    Assert.Equal(TestFiles.NLogPattern, parsers.Parsers.Single(p => p.ParserName == "wizard nlog").PatternString);

                    // edit the current (separator) parser: two columns split at '|'
                    viewer.Click("tsbViewUseBlankParser");
                    Viewer.WaitFor(() => Headers(viewer.Active).Length == 1, "the blank parser");
                    Viewer.OnDialog<ParsersForm>(dialog => Viewer.Button(dialog, "buttonEdit").PerformClick());
                    Viewer.OnDialog<ParserWizard>(wizard =>
                    {
                        Viewer.Controls(wizard).Single(c => c.Name == "textBoxName").Text = "pipes";
                        Viewer.Button(wizard, "buttonNext").PerformClick();
                        // With '|' as the separator the wizard finds four columns in the lines,
                        // one row each in gridColumns.
                        Viewer.Controls(wizard).Single(c => c.Name == "textBoxSeparators").Text = "|";
                        var columns = (DataGridView)Viewer.Controls(wizard).Single(c => c.Name == "gridColumns");
                        Assert.Equal(4, columns.Rows.Count);
                        // Naming column 1 "level" with type Severity makes it the severity column,
                        // so row 1 column 1 then holds "WARN".
                        columns.Rows[1].Cells["Name"].Value = "level";
                        columns.Rows[1].Cells["Type"].Value = "Severity";
                        Viewer.Button(wizard, "buttonFinish").PerformClick();
                    });
                    viewer.Click("tsmiViewParsers");
                    Viewer.WaitFor(() => Headers(viewer.Active).Length == 4, "the separator parser's columns");
                    Assert.Equal(1, viewer.Active.LogFile.LogLines.ParserDef.SeverityColumn);
                    Assert.Equal("WARN", viewer.Active.LogFile.LogLines.RowColumnValue(1, 1, -1));

                    // edit it again, then Cancel: the file's parser and the saved one keep their separator
                    Viewer.OnDialog<ParsersForm>(dialog => Viewer.Button(dialog, "buttonEdit").PerformClick());
                    // A separator change is typed and then cancelled, so it must not reach either
                    // the open file or the saved definitions.
                    Viewer.OnDialog<ParserWizard>(wizard =>
                    {
                        Viewer.Button(wizard, "buttonNext").PerformClick();
                        Viewer.Controls(wizard).Single(c => c.Name == "textBoxSeparators").Text = " ";
                        Viewer.Button(wizard, "buttonCancel").PerformClick();
                    });
                    viewer.Click("tsmiViewParsers");
                    // Both the file's live parser and the stored "pipes" definition still split at
                    // '|'.
                    Assert.Equal("|", ((ParserColumnsSeparator)viewer.Active.LogFile.LogLines.ParserDef.Columns).Separators);
                    Assert.Equal("|", ((ParserColumnsSeparator)parsers.Parsers.Single(p => p.ParserName == "pipes").Columns).Separators);
                }
            }
            finally
            {
                // Removes the parsers the wizard created, even when an assertion fails.
                parsers.RemoveAllParserDefinitions();
            }
        }
    }
}
