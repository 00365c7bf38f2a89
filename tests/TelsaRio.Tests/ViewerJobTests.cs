/*
 * Drives whole user tasks through menus, toolbar buttons and the grid's context menu, then checks
 * what the viewer shows and stores. The tasks are closing files, saving the open files and window
 * position on exit and restoring them at the next start, refresh and tailing of a growing or
 * replaced file, bookmarks, copying, view toggles, synchronized views, and the features the basic
 * edition withholds. Several steps change the shared AppConfig.Instance or the current user's
 * registry, which later viewers in the same process read.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bellavex.LogParser;
using Microsoft.Win32;
using TelsaRio.UI;
using Xunit;

namespace TelsaRio.Tests
{
    public class ViewerJobTests
    {
        [Fact]
        public void ClosesFilesAndExitSavesThemForTheNextStart()
        {
            // Four one-line files, so after each close step the remaining names can be checked
            // exactly.
            var files = Enumerable.Range(0, 4).Select(i => TestFiles.Write("line " + i)).ToArray();
            using (var viewer = new Viewer(files))
            {
                // the selected first file: the tab that takes its place shows its page
                Viewer.ClickTab(viewer.TopTabs, 0);
                // Closing selected tab 0 makes another tab take its place, and the next assertion
                // checks that its page is visible.
                viewer.Click("tsmiFileClose");
                Assert.Equal(3, viewer.GridForms.Count);
                Assert.True(viewer.TopTabs.SelectedTab.Visible);
                // With files[0] gone, tab index 1 holds files[2], so Close All But This leaves
                // only files[2].
                Viewer.ClickTab(viewer.TopTabs, 1);
                viewer.Click("tsmiWindowCloseAllButThis");
                Assert.Equal(new[] { files[2] }, viewer.GridForms.Select(f => f.LogFile.FileName));
                viewer.Click("tsmiWindowCloseAll");
                Assert.Empty(viewer.GridForms);
                // a click on the tabs' strip with no tab left
                Viewer.MouseClick(viewer.TopTabs, MouseButtons.Left, 10, 10);
            }

            // With this flag set, the files still open at exit are saved and a viewer started
            // without arguments reopens them. The finally block clears it and writes the
            // configuration.
            AppConfig.Instance.AppPreferencesConfig.OpenLastFileOnStartup = true;
            try
            {
                // The last file given, files[1], ends up active, which is why it is the one file
                // expected in the saved list.
                using (var viewer = new Viewer(files[0], files[1]))
                {
                    viewer.WaitForRows(1);
                    // The right click on row 0 in the first data column opens the grid's menu,
                    // whose item is then clicked.
                    Viewer.RightClickCell(viewer.Active, 0, viewer.Active.GridCtrl.ColOffsetFirstData);
                    Viewer.ClickGridMenu(viewer.Active, "tsmiCloseAllButThis");
                    Assert.Single(viewer.GridForms);
                    // The left edge is set to 40 before exit so that its saved value can be
                    // checked.
                    viewer.Form.Location = new System.Drawing.Point(40, 30);
                    // File > Exit disposes the form, so Viewer.Dispose skips closing it again.
                    viewer.Click("tsmiFileExit");
                    Assert.True(viewer.Form.IsDisposed);
                }

                AppConfig.ResetForUnitTestingOnly();
                // After the reset, the saved list must hold only files[1], the one file open when
                // Exit ran.
                Assert.Equal(new object[] { files[1] }, AppConfig.Instance.AppPreferencesConfig.OpenFileList.ToArray());
                // The left edge is read straight from the current user's registry key, not from
                // the form.
                Assert.Equal(40, new BellavexRegistry(Registry.CurrentUser).GetInt(@"Software\Bellavex\FormSettings\LogViewerForm\Left"));
                // A viewer started with no files reopens the saved file and takes the saved left
                // edge.
                using (var viewer = new Viewer())
                {
                    Assert.Equal(new[] { files[1] }, viewer.GridForms.Select(f => f.LogFile.FileName));
                    Assert.Equal(40, viewer.Form.Left);
                }
            }
            finally
            {
                AppConfig.Instance.AppPreferencesConfig.OpenLastFileOnStartup = false;
                AppConfig.Instance.XmlWrite();
            }
        }

        [Fact]
        public void RefreshAndTailShowAppendedLines()
        {
            var path = TestFiles.Write("one", "two");
            using (var viewer = new Viewer(path))
            {
                viewer.WaitForRows(2);
                File.AppendAllText(path, "three\n");
                // Tailing is off, so the appended line stays unread: after 600 ms the grid still
                // has 2 rows, and only Refresh brings 3.
                Viewer.Pump(600);
                Assert.Equal(2, viewer.Active.GridCtrl.DataGridView.RowCount);
                viewer.Click("tsmiViewRefresh");
                viewer.WaitForRows(3);

                // Item 4 of the status strip shows the tail state.
                var tailLabel = Viewer.Field<StatusStrip>(viewer.Form, "statusStrip").Items[4];
                Assert.Equal("Tail: Off", tailLabel.Text);
                // The tsbTailDisabled button turns monitoring on: the preference becomes true and
                // tsbTail is shown.
                viewer.Click("tsbTailDisabled");
                Assert.True(AppConfig.Instance.AppPreferencesConfig.FileMonitoringEnabled);
                Assert.True(viewer.Item("tsbTail").Visible);
                Assert.Equal("Tail: On", tailLabel.Text);
                // each append is read as an append: the selected line stays selected, the view where the user scrolled it
                var grid = viewer.Active.GridCtrl;
                File.AppendAllLines(path, Enumerable.Range(4, 57).Select(i => "line " + i));
                viewer.WaitForRows(60);
                // Row 2 is selected, then the view is scrolled so that row 38 is at the top, away
                // from the selection.
                grid.Selection.SelectRowAndScrollIntoView(2);
                Viewer.Pump();
                grid.DataGridView.FirstDisplayedScrollingRowIndex = 38;
                // Five single-line appends take the grid from 61 to 65 rows. After each one, the
                // selection must still be exactly row 2 and the top row still 38.
                for (int rows = 61; rows <= 65; rows++)
                {
                    File.AppendAllText(path, "line " + rows + "\n");
                    viewer.WaitForRows(rows);
                    Viewer.Pump();
                    Assert.Equal(new[] { 2 }, grid.Selection.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));
                    Assert.Equal(38, grid.DataGridView.FirstDisplayedScrollingRowIndex);
                }

                // Clicking the disabled-autoscroll item turns autoscroll on. Two more lines make
                // 67 rows, and the selection moves to the last row, index 66.
                viewer.Click("tsmiViewTailAutoscrollDisabled");
                File.AppendAllText(path, "nine\nten\n");
                viewer.WaitForRows(67);
                Viewer.WaitFor(() => grid.Selection.SelectedRows.Count == 1 && grid.Selection.SelectedRows[0].Index == 66, "autoscroll");

                // Autoscroll and tailing are turned off again, so another appended line leaves 67
                // rows after 600 ms.
                viewer.Click("tsmiViewTailAutoscroll");
                viewer.Click("tsbTail");
                Assert.False(AppConfig.Instance.AppPreferencesConfig.FileMonitoringEnabled);
                File.AppendAllText(path, "eleven\n");
                Viewer.Pump(600);
                Assert.Equal(67, grid.DataGridView.RowCount);

                // a longer file put in its place (as log rotation does) is read anew, and so is that file cut short
                File.Delete(path);
                // An 80-line file moved over the path is read from the start on Refresh: 80 rows,
                // not 67 plus appended lines.
                File.Move(TestFiles.Write(Enumerable.Range(1, 80).Select(i => "new " + i).ToArray()), path);
                viewer.Click("tsmiViewRefresh");
                viewer.WaitForRows(80);
                // Rewriting the path with 3 lines, fewer than shown, must bring the grid down to 3
                // rows on Refresh.
                File.WriteAllLines(path, new[] { "a", "b", "c" });
                viewer.Click("tsmiViewRefresh");
                viewer.WaitForRows(3);
            }
        }

        [Fact]
        public void BookmarksToggleStepAndClear()
        {
            using (var viewer = new Viewer(TestFiles.Write(TestFiles.NLogLines)))
            {
                // TestFiles.NLogLines holds five lines.
                var grid = viewer.WaitForRows(5).GridCtrl;
                // With no bookmark set, Next is disabled.
                Assert.False(viewer.Item("tsmiBookmarkNext").Enabled);
                grid.Selection.SelectRowAndScrollIntoView(1);
                // Rows 1 and 3 are bookmarked, one by the menu item and one by the toolbar button,
                // so both routes are exercised.
                viewer.Click("tsmiBookmarkToggle");
                grid.Selection.SelectRowAndScrollIntoView(3);
                viewer.Click("tsbBookmarkToggle");
                Assert.True(grid.LogFile.LogLines.Bookmarks.Bookmarked(3));
                // From row 3, Previous goes to row 1 and Next goes back to 3.
                viewer.Click("tsmiBookmarkPrevious");
                Assert.Equal(1, grid.Selection.SelectedRows[0].Index);
                viewer.Click("tsbBookmarkNext");
                Assert.Equal(3, grid.Selection.SelectedRows[0].Index);
                // Toggling again on row 3 removes that bookmark, leaving one.
                viewer.Click("tsmiBookmarkToggle");
                Assert.Equal(1, grid.LogFile.LogLines.Bookmarks.Count);
                viewer.Click("tsmiBookmarksClearAll");
                Assert.Equal(0, grid.LogFile.LogLines.Bookmarks.Count);
                Assert.False(viewer.Item("tsbBookmarkPrevious").Enabled);
            }
        }

        [Fact]
        public void CopiesLinesAndColumnsTogglesViewsAndSynchronizesFiles()
        {
            // Three lines whose first field holds a timestamp, an hour apart except for the middle
            // one.
            var other = TestFiles.Write("2024-01-02 09:00:00.0000|INFO|B|early",
                                        "2024-01-02 10:00:02.0000|INFO|B|near",
                                        "2024-01-02 11:00:00.0000|INFO|B|late");
            // The parser returned by DefaultNLogParser applies inside this block and is disposed
            // after it.
            using (TestFiles.DefaultNLogParser())
            {
                using (var viewer = new Viewer(other, TestFiles.Write(TestFiles.NLogLines)))
                {
                    // GridForms[0] is the first file given (three rows), and GridForms[1] is the
                    // five-line file.
                    var otherForm = viewer.WaitForRows(3, viewer.GridForms[0]);
                    var gridForm = viewer.WaitForRows(5, viewer.GridForms[1]);
                    var grid = gridForm.GridCtrl;

                    // Right-clicking row 1 in the third data column lets Copy take the whole line
                    // and Copy Columns take that column's value.
                    Viewer.RightClickCell(gridForm, 1, grid.ColOffsetFirstData + 2);
                    Viewer.ClickGridMenu(gridForm, "tsmiCopy");
                    Assert.Equal(TestFiles.NLogLines[1], Clipboard.GetText());
                    Viewer.ClickGridMenu(gridForm, "tsmiCopyColumns");
                    Assert.Equal("App.Disk", Clipboard.GetText());

                    // a right click on one of several selected lines keeps them all
                    for (int row = 0; row < 4; row++)
                    {
                        // Rows 0 to 3 are selected one after another, so four rows are selected
                        // together.
                        grid.Selection.SelectRow(row, false);
                    }
                    Viewer.RightClickCell(gridForm, 2, grid.ColOffsetFirstData + 2);
                    Viewer.ClickGridMenu(gridForm, "tsmiCopy");
                    // The copy joins the four lines with the platform's line ending.
                    Assert.Equal(string.Join(Environment.NewLine, TestFiles.NLogLines.Take(4)), Clipboard.GetText());

                    grid.Selection.SelectRowAndScrollIntoView(2);
                    // With row 2 selected here, synchronizing must leave the other file with row 2
                    // selected.
                    viewer.Click("tsmiMultiFileSyncViews");
                    Assert.Equal(2, otherForm.GridCtrl.Selection.SelectedRows[0].Index);

                    // Toolbar and status bar toggles hide them. The tooltip toggle must agree
                    // across the menu check mark, the grid and the saved preference, and its
                    // second click restores the preference.
                    viewer.Click("tsmiViewToolbar");
                    Assert.False(Viewer.Field<ToolStrip>(viewer.Form, "toolStripMain").Visible);
                    viewer.Click("tsmiViewStatusBar");
                    Assert.False(Viewer.Field<StatusStrip>(viewer.Form, "statusStrip").Visible);
                    viewer.Click("tsmiViewGridTooltipProperties");
                    Assert.Equal(((ToolStripMenuItem)viewer.Item("tsmiViewGridTooltipProperties")).Checked, grid.DataGridView.ShowCellToolTips);
                    Assert.Equal(grid.DataGridView.ShowCellToolTips, AppConfig.Instance.AppPreferencesConfig.DisplayGridToolstripPopups);
                    viewer.Click("tsmiViewGridTooltipProperties");
                }
            }
        }

        [Fact]
        public void BasicVersionGatesShowTheirMessage()
        {
            // The lines are out of order (c, a, d, b), so row 2 holds d.
            using (var viewer = new Viewer(TestFiles.Write("c", "a", "d", "b")))
            {
                var gridForm = viewer.WaitForRows(4);
                var grid = gridForm.GridCtrl;
                grid.Selection.SelectRowAndScrollIntoView(2);
                var header = grid.DataGridView.GetCellDisplayRectangle(grid.ColOffsetFirstData, -1, false);
                // A left click inside the header of the first data column asks for sorting, which
                // this edition answers with a status bar message.
                Viewer.MouseClick(grid.DataGridView, MouseButtons.Left, header.X + 5, header.Y + 5);
                Assert.Equal("Column Sorting is not available in this version. Upgrade today to enable this feature.", viewer.StatusText);
                // the lines keep their order and the selection its line
                Assert.Equal(new[] { 2 }, grid.Selection.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));
                Viewer.RightClickCell(gridForm, 2, grid.ColOffsetFirstData);
                Viewer.ClickGridMenu(gridForm, "tsmiCopy");
                // Copying row 2 still gives d; sorted, row 2 would hold c.
                Assert.Equal("d", Clipboard.GetText());

                var print = viewer.Item("tsbFilePrint");
                // Print is disabled, and its tooltip gives the reason.
                Assert.False(print.Enabled);
                Assert.EndsWith(" - upgrade required", print.ToolTipText);
                ((ToolStripMenuItem)viewer.Item("tsmiView")).ShowDropDown();
                Assert.False(viewer.Item("tsmiViewChart").Enabled);
                ((ToolStripMenuItem)viewer.Item("tsmiView")).HideDropDown();

                // The chart feature form is shown directly, without the disabled menu item. It
                // becomes the bottom tab control's selected tab and shows the upgrade text in
                // place of a chart.
                viewer.Form.FeatureFormsManager[LogViewerFeatureFormsManager.Chart].Show();
                var chart = viewer.BottomTabs.SelectedTab;
                Assert.Equal("Chart", chart.Text);
                Assert.Contains(Viewer.Controls(chart), c => c.Text == "Charting is not available in this version. Upgrade today to enable this feature.");
            }
        }
    }
}
