/*
 * UI tests that open NLog files in the viewer and drive filtering: the filter dialog, the grid's
 * right-click menu, the severity buttons, undo/redo and saved filter sets. Each test then checks
 * which messages the grid still shows. Dialog handlers are passed to Viewer.OnDialog before the
 * click that opens the dialog, and the handler fills in fields and presses the dialog's buttons.
 * Messages and WaitForMessages read and wait on the filtered message column. Type fills one cell
 * of the filter dialog's grid through its editing control.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Bellavex.LogParser;
using TelsaRio.UI;
using Xunit;

namespace TelsaRio.Tests
{
    public class FilterTests
    {
        /// <summary>
        /// Reads column 3 of every row the filters leave, in filtered order. Column 3 is the
        /// message in the NLog layout of longdate, level, logger and message.
        /// </summary>
        static string[] Messages(LogFileGridForm gridForm)
        {
            var lines = gridForm.LogFile.LogLines;
            return Enumerable.Range(0, lines.RowCountFiltered).Select(row => lines.RowColumnValue(row, 3, -1)).ToArray();
        }

        static void WaitForMessages(LogFileGridForm gridForm, params string[] messages)
        {
            // The wait ends only when the grid's RowCount and the filtered log lines both match,
            // so the grid must have caught up with the filter. The second argument names the
            // expected and shown messages for the timeout report.
            Viewer.WaitFor(() => gridForm.GridCtrl.DataGridView.RowCount == messages.Length && Messages(gridForm).SequenceEqual(messages),
                string.Join(", ", messages) + " (shown: " + string.Join(", ", Messages(gridForm)) + ")");
        }

        /// <summary>
        /// Message of the continuation line that follows "failed beta" in the NLog test file. It is
        /// expected wherever a filter keeps that line.
        /// </summary>
        const string Continuation = "at App.Main.Run() continuation";

        /// <summary>Picks or types a value into a cell of the filter dialog's rows, as a user does.</summary>
        static void Type(DataGridView rows, int row, string column, string value)
        {
            // Setting CurrentCell first makes BeginEdit open the editor on that cell.
            // BeginEdit(false) leaves the cell's text unselected, and EndEdit commits the value
            // the way leaving the cell would.
            rows.CurrentCell = rows.Rows[row].Cells[column];
            rows.BeginEdit(false);
            var combo = rows.EditingControl as ComboBox;
            // Combo box cells take the value through SelectedItem, so it must be one of the cell's
            // items; text cells take it through Text.
            if (combo != null)
            {
                combo.SelectedItem = value;
            }
            else
            {
                rows.EditingControl.Text = value;
            }
            rows.EndEdit();
        }

        [Fact]
        public void FilterDialogAddsStringAndDateFiltersOnOkOnly()
        {
            using (TestFiles.DefaultNLogParser())
            using (var viewer = new Viewer(TestFiles.Write(TestFiles.NLogLines)))
            {
                var gridForm = viewer.WaitForRows(5);
                Viewer.OnDialog<FilterForm>(dialog =>
                {
                    // rows typed one after another: a new row starts with the values of the row above
                    var rows = Viewer.Controls(dialog).OfType<DataGridView>().Single();
                    Type(rows, 0, "Column", "level");
                    Type(rows, 0, "Compare", "Not Equal");
                    Type(rows, 0, "Value", "WARN");
                    // Row 1 sets its own AndOr. Row 2 is given only a Value, and the reopened
                    // dialog shows it holding the column, comparison and Or of row 1.
                    Type(rows, 1, "AndOr", "Or");
                    Type(rows, 1, "Column", "message");
                    Type(rows, 1, "Compare", "Contains");
                    Type(rows, 1, "Value", "ALPHA");
                    Type(rows, 2, "Value", "beta");
                    // Together with the string filters, this date bound leaves "failed beta" and
                    // "done alpha". "starting alpha" matches ALPHA yet is dropped, which only the
                    // date bound can do.
                    Viewer.Field<CheckBox>(dialog, "checkBoxOnOrAfter").Checked = true;
                    Viewer.Field<DateTimePicker>(dialog, "dateTimePickerOnOrAfter").Value = new DateTime(2024, 1, 2);
                    Viewer.Field<BellavexNumericUpDown>(dialog, "numericUpDownOnOrAfterHours").Value = 10;
                    Viewer.Field<BellavexNumericUpDown>(dialog, "numericUpDownOnOrAfterSecs").Value = 1;
                    // The dialog's filters reach the grid only through OK; the tsmiFilterEdit
                    // click below is what opens the dialog.
                    Viewer.Field<Button>(dialog, "buttonOK").PerformClick();
                });
                viewer.Click("tsmiFilterEdit");
                WaitForMessages(gridForm, "failed beta", "done alpha");

                // Cancel keeps the filters; Clear All and OK removes them
                Viewer.OnDialog<FilterForm>(dialog =>
                {
                    var rows = Viewer.Controls(dialog).OfType<DataGridView>().Single();
                    // Each row's AndOr is stored on the row itself: the first keeps its untouched
                    // And, while the rows typed with Or show Or.
                    Assert.Equal(new[] { "level Not Equal WARN And", "message Contains ALPHA Or", "message Contains beta Or" },
                        rows.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => string.Join(" ", r.Cells["Column"].Value, r.Cells["Compare"].Value, r.Cells["Value"].Value, r.Cells["AndOr"].Value)));
                    Viewer.Field<Button>(dialog, "buttonClearAll").PerformClick();
                    // Clear All followed by Cancel must still leave two filtered rows, so clearing
                    // only changes the dialog until OK is pressed.
                    Viewer.Field<Button>(dialog, "buttonCancel").PerformClick();
                });
                viewer.Click("tsbFilter");
                Assert.Equal(2, gridForm.LogFile.LogLines.RowCountFiltered);
                Viewer.OnDialog<FilterForm>(dialog =>
                {
                    Viewer.Field<Button>(dialog, "buttonClearAll").PerformClick();
                    Viewer.Field<Button>(dialog, "buttonOK").PerformClick();
                });
                viewer.Click("tsmiFilterEdit");
                // With the rows cleared and OK pressed, all five lines show again.
                viewer.WaitForRows(5);
            }

            // a filter on the second of two columns of one name stays on it when the dialog's OK is pressed
            var twoLoggers = new ParserDefinition { ParserName = "two loggers" };
            // Both middle items are ${logger}, so the two logger columns share one name and only
            // their index tells them apart.
            twoLoggers.SetParser(ParserDefinition.ParserTypes.NLog, "${longdate}|${logger}|${logger}|${message}");
            var path = TestFiles.Write("2024-01-02 10:00:00.0000|A|B|first", "2024-01-02 10:00:01.0000|B|A|second");
            using (TestFiles.DefaultNLogParser())
            {
                // Passing true makes the two-logger parser the default, so the viewer opened next
                // parses the file with it.
                AppConfig.Instance.ParserDefinitions.SetParserDefinition(twoLoggers, true);
                using (var viewer = new Viewer(path))
                {
                    var gridForm = viewer.WaitForRows(2);
                    var second = new FilterSet();
                    // Column 2 is the second logger: "first" has B there and "second" has A. The
                    // filter therefore shows only "first"; on column 1 it would show "second".
                    second.Add(new FilterString(2, "B", Filter.CompareTypes.Equal, Filter.AndOrTypes.And, true));
                    gridForm.GridCtrl.FilterApply(second);
                    WaitForMessages(gridForm, "first");
                    Viewer.OnDialog<FilterForm>(dialog => Viewer.Field<Button>(dialog, "buttonOK").PerformClick());
                    viewer.Click("tsmiFilterEdit");
                    // Pump lets the dialog's OK take effect before the check, so an unchanged
                    // result shows the filter stayed on column 2.
                    Viewer.Pump();
                    WaitForMessages(gridForm, "first");
                }
            }
        }

        [Fact]
        public void GridMenuFiltersOnTheCellsValueAndDate()
        {
            using (TestFiles.DefaultNLogParser())
            using (var viewer = new Viewer(TestFiles.Write(TestFiles.NLogLines)))
            {
                var gridForm = viewer.WaitForRows(5);
                // ColOffsetFirstData turns parser column indexes into grid columns: first is the
                // longdate column and first + 2 the logger column.
                int first = gridForm.GridCtrl.ColOffsetFirstData;
                Viewer.RightClickCell(gridForm, 0, first + 2);
                // Not Equal on row 0's logger removes the lines with that logger, leaving "disk
                // low" and the continuation line.
                Viewer.ClickGridMenu(gridForm, "tsmiNotEqual");
                WaitForMessages(gridForm, "disk low", Continuation);
                // Row 0 of the filtered view is now "disk low", so Contains on its logger,
                // App.Disk, keeps only that line.
                Viewer.RightClickCell(gridForm, 0, first + 2);
                Viewer.ClickGridMenu(gridForm, "tsmiContains");
                WaitForMessages(gridForm, "disk low");
                viewer.Click("tsmiFilterClearAll");
                viewer.WaitForRows(5);

                Viewer.RightClickCell(gridForm, 2, first);
                // The Equal item is disabled on the date column; the date items are used there
                // instead.
                Assert.False(Viewer.Field<ToolStripMenuItem>(gridForm.GridCtrl, "tsmiEqual").Enabled);
                // On-or-after the date of row 2, "failed beta", keeps that line and every line
                // after it.
                Viewer.ClickGridMenu(gridForm, "tsmiDateGreaterOrEqual");
                WaitForMessages(gridForm, "failed beta", Continuation, "done alpha");
                // In the filtered view, row 1 is the continuation line; on-or-before its date adds
                // an upper bound that drops "done alpha".
                Viewer.RightClickCell(gridForm, 1, first);
                Viewer.ClickGridMenu(gridForm, "tsmiDateLessOrEqual");
                WaitForMessages(gridForm, "failed beta", Continuation);
                viewer.Click("tsmiFilterClearAll");
                viewer.WaitForRows(5);

                gridForm.GridCtrl.Selection.SelectRow(0, true);
                gridForm.GridCtrl.Selection.SelectRow(1, false);
                // With rows 0 and 1 selected, the date range item keeps the lines between their
                // dates: "starting alpha" and "disk low".
                Viewer.RightClickCell(gridForm, 1, first);
                Viewer.ClickGridMenu(gridForm, "tsmiDateRange");
                WaitForMessages(gridForm, "starting alpha", "disk low");
            }
        }

        [Fact]
        public void SeverityButtonsHideLevelsPerFile()
        {
            // Two tabs of the same file are opened; after opening, the severity buttons act on the
            // selected tab, the second.
            using (TestFiles.DefaultNLogParser())
            using (var viewer = new Viewer(TestFiles.Write(TestFiles.NLogLines), TestFiles.Write(TestFiles.NLogLines)))
            {
                var first = viewer.WaitForRows(5, viewer.GridForms[0]);
                var second = viewer.WaitForRows(5, viewer.GridForms[1]);
                var info = (ToolStripButton)viewer.Item("tsbLevelInfo");
                Assert.Equal("INFO", info.Text);
                // Hiding INFO leaves "disk low", "failed beta" and the continuation line in the
                // second file.
                viewer.Click("tsbLevelInfo");
                Assert.True(info.Checked);
                WaitForMessages(second, "disk low", "failed beta", Continuation);

                // The button's checked state follows the selected file. The first file has no INFO
                // filter, so the button shows unchecked there and checked again on the second.
                // Pump lets the tab change handlers run.
                viewer.TopTabs.SelectedIndex = 0;
                Viewer.Pump();
                Assert.False(info.Checked);
                viewer.TopTabs.SelectedIndex = 1;
                Viewer.Pump();
                Assert.True(info.Checked);

                // Unchecking restores all five lines of the second file; the first file was never
                // filtered.
                viewer.Click("tsbLevelInfo");
                viewer.WaitForRows(5, second);
                Assert.Equal(5, first.LogFile.LogLines.RowCountFiltered);
            }
        }

        [Fact]
        public void UndoRedoAndClearAllFollowTheFilters()
        {
            using (TestFiles.DefaultNLogParser())
            using (var viewer = new Viewer(TestFiles.Write(TestFiles.NLogLines)))
            {
                var gridForm = viewer.WaitForRows(5);
                // Undo stays disabled until a filter has been applied.
                Assert.False(viewer.Item("tsbFilterUndo").Enabled);
                // Column 2 is the logger column, so this filter keeps only the App.Disk line.
                viewer.Form.ProcessFilterAction.AddFilter(2, "App.Disk", Filter.CompareTypes.Equal);
                WaitForMessages(gridForm, "disk low");
                // Adding level ERROR matches nothing, since "disk low" is WARN. With no rows
                // shown, the grid's warning label appears.
                viewer.Form.ProcessFilterAction.AddFilter(1, "ERROR", Filter.CompareTypes.Equal);
                viewer.WaitForRows(0);
                var warning = Viewer.Field<Label>(gridForm, "labelWarning");
                Assert.True(warning.Visible);
                Assert.StartsWith("Your filters have hidden all of the lines", warning.Text);

                // Undo returns to the logger-only filter and hides the warning; the undone step
                // becomes available to redo.
                viewer.Click("tsbFilterUndo");
                WaitForMessages(gridForm, "disk low");
                Assert.False(warning.Visible);
                Assert.True(viewer.Item("tsmiFilterRedo").Enabled);
                viewer.Click("tsmiFilterRedo");
                viewer.WaitForRows(0);
                // After its one redo, nothing is left to redo, so the redo button is disabled.
                Assert.False(viewer.Item("tsbFilterRedo").Enabled);
                // Clearing removes every filter; with none left, Clear All is disabled.
                viewer.Click("tsbFilterClear");
                viewer.WaitForRows(5);
                Assert.False(viewer.Item("tsmiFilterClearAll").Enabled);
            }
        }

        [Fact]
        public void SavedFilterSetsAreManagedAndRecentOnesApplied()
        {
            using (TestFiles.DefaultNLogParser())
            using (var viewer = new Viewer(TestFiles.Write(TestFiles.NLogLines)))
            {
                var gridForm = viewer.WaitForRows(5);
                // The logger filter applied here is what Save stores under the typed name.
                viewer.Form.ProcessFilterAction.AddFilter(2, "App.Disk", Filter.CompareTypes.Equal);
                WaitForMessages(gridForm, "disk low");

                Viewer.OnDialog<ManageFiltersForm>(dialog =>
                {
                    Viewer.Field<TextBox>(dialog, "textBoxName").Text = "disk";
                    Viewer.Button(dialog, "buttonSave").PerformClick();
                    var list = Viewer.Field<ListBox>(dialog, "listBoxFilterSets");
                    // Rename acts on the list's selection and takes the new name from the text
                    // box, so the list then holds "disk only" and not "disk".
                    list.SelectedItem = "disk";
                    Viewer.Field<TextBox>(dialog, "textBoxName").Text = "disk only";
                    Viewer.Button(dialog, "buttonRename").PerformClick();
                    Assert.Contains("disk only", list.Items.Cast<string>());
                    Assert.DoesNotContain("disk", list.Items.Cast<string>());
                    dialog.Close();
                });
                viewer.Click("tsmiFilterManage");
                // The rename reaches both AppConfig's filter sets and the head of the filters MRU
                // list.
                Assert.Equal("disk only", AppConfig.Instance.FilterSets.GetFilterSet("disk only").Name);
                Assert.Equal("disk only", AppConfig.Instance.AppPreferencesConfig.FiltersMRUList.CopyList.First());

                viewer.Click("tsmiFilterClearAll");
                viewer.WaitForRows(5);
                // The recent item is found by its text under the Filters menu; clicking it applies
                // the saved set to the cleared grid.
                var recent = ((ToolStripMenuItem)viewer.Item("tsmiFilters")).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "disk only");
                recent.PerformClick();
                WaitForMessages(gridForm, "disk low");

                viewer.Click("tsmiFilterClearAll");
                Viewer.OnDialog<ManageFiltersForm>(dialog =>
                {
                    Viewer.Field<ListBox>(dialog, "listBoxFilterSets").SelectedItem = "disk only";
                    Viewer.Button(dialog, "buttonApply").PerformClick();
                });
                viewer.Click("tsmiFilterManage");
                WaitForMessages(gridForm, "disk low");

                Viewer.OnDialog<ManageFiltersForm>(dialog =>
                {
                    Viewer.Field<ListBox>(dialog, "listBoxFilterSets").SelectedItem = "disk only";
                    // Delete removes the set both from the saved filter sets and from the MRU
                    // list, as the checks after the click show.
                    Viewer.Button(dialog, "buttonDelete").PerformClick();
                    dialog.Close();
                });
                viewer.Click("tsmiFilterManage");
                Assert.Null(AppConfig.Instance.FilterSets.GetFilterSet("disk only"));
                Assert.DoesNotContain("disk only", AppConfig.Instance.AppPreferencesConfig.FiltersMRUList.CopyList);
            }
        }
    }
}
