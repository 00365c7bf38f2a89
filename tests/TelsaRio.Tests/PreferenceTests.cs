/*
 * Tests for highlights, saved preferences, file encoding, the About box and the external editor.
 * Colours are read either from a row's cell style after formatting, or from the pixels on screen
 * through Viewer.ColourShown. Preference changes go to the shared preferences file, so most tests
 * put back the values they changed before ending.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Bellavex.LogParser;
using TelsaRio.UI;
using Xunit;

namespace TelsaRio.Tests
{
    public class PreferenceTests
    {
        /// <summary>The colour the grid gives a row when it is drawn.</summary>
        static Color RowColour(LogFileGridForm gridForm, int row)
        {
            var view = gridForm.GridCtrl.DataGridView;
            // Reading FormattedValue makes the DataGridView run its cell formatting for that row,
            // which sets DefaultCellStyle. Without it, BackColor may not reflect the highlight
            // rules.
            var unused = view.Rows[row].Cells[gridForm.GridCtrl.ColOffsetFirstData].FormattedValue;
            return view.Rows[row].DefaultCellStyle.BackColor;
        }

        /// <summary>The colour shown on screen in a cell, right of its text or image.</summary>
        static Color CellColourShown(DataGridView view, int row, int column)
        {
            var cell = view.GetCellDisplayRectangle(column, row, false);
            // Samples 4 pixels left of the cell's right edge, but never more than 200 pixels from
            // its left, at mid-height. For example, a 500-wide cell at x 0 is sampled at x 200,
            // and a 100-wide cell at x 96.
            return Viewer.ColourShown(view, new Point(Math.Min(cell.Right - 4, cell.Left + 200), cell.Top + cell.Height / 2));
        }

        [Fact]
        public void HighlightsColourTheRowsWithTheirText()
        {
            // The active highlight set is shared preferences state, edited through the dialog
            // below.
            var highlights = AppConfig.Instance.AppPreferencesConfig.HighlightSetActive;
            using (var viewer = new Viewer(TestFiles.Write("plain one", "warning two", "plain three")))
            {
                var gridForm = viewer.WaitForRows(3);
                // Takes the first highlight's colour, which the dialog gives the text taken from
                // the right-clicked cell.
                var first = highlights.CopyHighlights[0];
                // Right-clicking row 1 makes its text, "warning two", the one the highlights
                // dialog is prefilled with.
                Viewer.RightClickCell(gridForm, 1, gridForm.GridCtrl.ColOffsetFirstData);
                Viewer.OnDialog<HighlightsForm>(dialog =>
                {
                    var grid = Viewer.Controls(dialog).OfType<DataGridView>().Single();
                    Assert.Equal("warning two", grid.Rows[0].Cells["Text"].Value);
                    Viewer.Pump();
                    // Pumping first lets the dialog paint, so the on-screen colour of column 2 can
                    // be sampled.
                    Assert.Equal(Color.FromArgb(first.A, first.R, first.G, first.B).ToArgb(), CellColourShown(grid, 0, 2).ToArgb());
                    grid.Rows[1].Cells["Text"].Value = "three";
                    // Adds a second rule for "three" with a dark colour, whose text is drawn in
                    // white.
                    grid.Rows[1].Cells["Colour"].Style.BackColor = Color.FromArgb(255, 10, 20, 30);
                    Viewer.Button(dialog, "buttonOK").PerformClick();
                });
                Viewer.ClickGridMenu(gridForm, "tsmiHighlightColumnAllForm");
                Viewer.Pump();
                // Row 1 matches "warning two" and row 2 matches "three". Row 0 matches nothing and
                // keeps the ColorOddRows background.
                Assert.Equal(Color.FromArgb(first.A, first.R, first.G, first.B).ToArgb(), RowColour(gridForm, 1).ToArgb());
                Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), RowColour(gridForm, 2).ToArgb());
                Assert.Equal(AppConfig.Instance.AppPreferencesConfig.ColorOddRows.ToArgb(), RowColour(gridForm, 0).ToArgb());
                // OK also writes the highlights to the preferences file as XML.
                Assert.Contains("<Text>three</Text>", File.ReadAllText(AppConfig.AppPreferencesFile));

                var view = gridForm.GridCtrl.DataGridView;
                Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), CellColourShown(view, 2, 0).ToArgb());
                // the selected line shows its colours inverted: the dark highlight's white text as its background
                gridForm.GridCtrl.Selection.SelectRowAndScrollIntoView(2);
                Viewer.Pump();
                // Row 2 is selected, so its inverted colours give a white background.
                Assert.Equal(Color.White.ToArgb(), CellColourShown(view, 2, 0).ToArgb());
                viewer.Click("tsbHighlightsClearAll");
                // Clear all empties the text of every highlight rule in the set.
                Assert.All(highlights.CopyHighlights, h => Assert.Equal(string.Empty, h.Text));
                Viewer.Pump();
                // Row 1 returns to the even-row colour. Row 2, still selected, now shows black.
                Assert.Equal(AppConfig.Instance.AppPreferencesConfig.ColorEvenRows.ToArgb(), CellColourShown(view, 1, 0).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), CellColourShown(view, 2, 0).ToArgb());
            }
            // a highlight added for one column keeps that column
            var set = new HighlightSet();
            // Works on a standalone set with no viewer. AddHighlight returns true when the rule is
            // added.
            Assert.True(set.AddHighlight("two", "message"));
            Assert.Equal("message", set.CopyHighlights.Single(h => h.Text == "two").Column);
        }

        [Fact]
        public void PreferencesAreSavedAndRedrawTheGrids()
        {
            var preferences = AppConfig.Instance.AppPreferencesConfig;
            using (TestFiles.DefaultNLogParser())
            using (var viewer = new Viewer(TestFiles.Write(TestFiles.NLogLines)))
            {
                var grid = viewer.WaitForRows(5).GridCtrl;
                Viewer.OnDialog<AppPreferencessForm>(dialog =>
                {
                    ((CheckBox)Viewer.Controls(dialog).Single(c => c.Name == "checkBoxLineNumbers")).Checked = false;
                    ((CheckBox)Viewer.Controls(dialog).Single(c => c.Name == "checkBoxDelta")).Checked = false;
                    ((CheckBox)Viewer.Controls(dialog).Single(c => c.Name == "checkBoxGridLines")).Checked = false;
                    var severities = Viewer.Controls(dialog).OfType<CheckedListBox>().Single();
                    // Unchecking DEBUG should hide the Debug level button on the toolbar.
                    severities.SetItemChecked(severities.Items.IndexOf("DEBUG"), false);
                    Viewer.Controls(dialog).Single(c => c.Name == "textBoxEditor").Text = "/usr/bin/editor";
                    Viewer.Button(dialog, "buttonOK").PerformClick();
                });
                viewer.Click("tsmiViewPreferences");
                Viewer.Pump();
                Assert.False(grid.DataGridView.Columns["Line"].Visible);
                Assert.False(grid.DataGridView.Columns["Delta"].Visible);
                // Grid lines off means the grid draws no cell borders.
                Assert.Equal(DataGridViewCellBorderStyle.None, grid.DataGridView.CellBorderStyle);
                Assert.False(viewer.Item("tsbLevelDebug").Visible);

                // After the reset the new instance still holds the changed values, which shows
                // they were saved.
                AppConfig.ResetForUnitTestingOnly();
                Assert.False(AppConfig.Instance.AppPreferencesConfig.DisplayLineNumbers);
                Assert.Equal("/usr/bin/editor", AppConfig.Instance.AppPreferencesConfig.Editor);
                Assert.False(AppConfig.Instance.AppPreferencesConfig.SeverityFilters.GetSeverityFilter(SeverityFilter.SeverityTypes.Debug).Enabled);
            }
            // Fetched again because the reset replaced the instance captured at the start.
            preferences = AppConfig.Instance.AppPreferencesConfig;
            preferences.DisplayLineNumbers = preferences.DisplayDeltaColumn = preferences.DisplayGridLines = true;
            preferences.Editor = string.Empty;
            // A new SeverityFilters supplies the default filter list.
            preferences.SeverityFilters.SetSeverityFilters(new SeverityFilters().SeverityFilterList);
            // Saves the restored values so later tests and runs see the defaults.
            AppConfig.Instance.XmlWrite();
        }

        [Fact]
        public void EncodingReloadsTheFiles()
        {
            var path = TestFiles.Write();
            // Writes é as one Latin-1 byte. Read with the default encoding, it does not come back
            // as "café".
            File.WriteAllBytes(path, Encoding.GetEncoding("iso-8859-1").GetBytes("caf\u00e9\n"));
            try
            {
                using (var viewer = new Viewer(path))
                {
                    var gridForm = viewer.WaitForRows(1);
                    Assert.NotEqual("caf\u00e9", gridForm.LogFile.LogLines.RowColumnValue(0, 0, -1));
                    Viewer.OnDialog<EncodingForm>(dialog =>
                    {
                        var encodings = Viewer.Controls(dialog).OfType<ComboBox>().Single();
                        encodings.SelectedItem = encodings.Items.OfType<ComboEncodingItem>().First(i => i.EncodingInfo.Name == "iso-8859-1");
                        Viewer.Button(dialog, "buttonOK").PerformClick();
                    });
                    viewer.Click("tsmiEncoding");
                    Assert.Equal("iso-8859-1", AppConfig.Instance.AppPreferencesConfig.Encoding);
                    // The file is read again in the background, so the test polls for one row
                    // holding "café".
                    Viewer.WaitFor(() => viewer.Active.LogFile.LogLines.RowCount == 1 && viewer.Active.LogFile.LogLines.RowColumnValue(0, 0, -1) == "caf\u00e9", "the file read again");
                }
            }
            finally
            {
                // An empty Encoding puts back the default for later tests, and XmlWrite saves it.
                AppConfig.Instance.AppPreferencesConfig.Encoding = string.Empty;
                AppConfig.Instance.XmlWrite();
            }
        }

        [Fact]
        public void AboutShowsNameAndVersionAndTheEditorOpensTheFile()
        {
            using (var viewer = new Viewer(TestFiles.Write("a")))
            {
                string about = null;
                Viewer.OnDialog<AboutForm>(dialog =>
                {
                    about = Viewer.Controls(dialog).Single(c => c.Name == "labelVersion").Text;
                    Viewer.Button(dialog, "buttonOK").PerformClick();
                });
                viewer.Click("tsmiHelpAbout");
                Assert.StartsWith("TelsaRio© Basic\nVersion ", about);

                // Open in Notepad runs the editor of the preferences with the file
                var gridForm = viewer.WaitForRows(1);
                // The script writes its first argument into "<log>.opened", so that file appearing
                // proves the editor ran with the log's path.
                var opened = gridForm.LogFile.FileName + ".opened";
                var editor = Path.Combine(Path.GetDirectoryName(opened), "editor.sh");
                File.WriteAllText(editor, "#!/bin/sh\necho \"$1\" > \"$1.opened\"\n");
                // Marks the script executable so it can be started directly as the editor.
                System.Diagnostics.Process.Start("chmod", "+x \"" + editor + "\"").WaitForExit();
                AppConfig.Instance.AppPreferencesConfig.Editor = editor;
                try
                {
                    Viewer.RightClickCell(gridForm, 0, gridForm.GridCtrl.ColOffsetFirstData);
                    Viewer.ClickGridMenu(gridForm, "tsmiOpenInNotepad");
                    Viewer.WaitFor(() => File.Exists(opened), "the editor");
                }
                finally
                {
                    // Clears the editor even when the wait fails, since the preferences are
                    // shared.
                    AppConfig.Instance.AppPreferencesConfig.Editor = string.Empty;
                }
            }
        }
    }
}
