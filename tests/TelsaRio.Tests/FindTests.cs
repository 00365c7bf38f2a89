/*
 * UI tests of the Find feature, each opening a written log file in Viewer. They cover find next
 * and previous in the bottom Find tab with its search-up and match-case options, and moving Find
 * between a bottom tab and a floating window. They also cover scrolling by Go To Line and View
 * Selection. Checks are made on the grid's selected row, the Find controller's visibility and
 * AppConfig settings. The Find tab's last text and options are saved as defaults, so the first
 * test switches its options off again before it ends.
 */
using System.Linq;
using System.Windows.Forms;
using Bellavex.LogParser;
using TelsaRio.UI;
using Xunit;

namespace TelsaRio.Tests
{
    public class FindTests
    {
        /// <summary>
        /// Index of the first selected row; these tests select one row at a time.
        /// </summary>
        static int SelectedRow(LogFileGridForm gridForm) => gridForm.GridCtrl.Selection.SelectedRows[0].Index;

        [Fact]
        public void FindTabFindsNextAndPreviousWithItsOptions()
        {
            using (var viewer = new Viewer(TestFiles.Write(TestFiles.NLogLines)))
            {
                var gridForm = viewer.WaitForRows(5);
                viewer.Click("tsmiViewFind");
                Assert.Equal("Find", viewer.BottomTabs.SelectedTab.Text);
                // the bottom tabs made taller, as a user drags the splitter
                var split = Viewer.Field<SplitContainer>(viewer.Form, "splitContainer1");
                // The old distance is kept so it can be restored before the test ends.
                int distance = split.SplitterDistance;
                split.SplitterDistance = 300;
                var find = viewer.Form.FeatureFormsManager.FindFormUserControl;
                var findTab = Viewer.Controls(find).OfType<FindTabUserControl>().Single();
                Viewer.Controls(findTab).Single(c => c.Name == "textBoxFind").Text = "alpha";
                // Searching from row 0, "alpha" is found next in "done alpha" at row 4, and
                // previous back at "starting alpha" at row 0.
                Viewer.Button(findTab, "buttonFindNext").PerformClick();
                Assert.Equal(4, SelectedRow(gridForm));
                Viewer.Button(findTab, "buttonFindPrevious").PerformClick();
                Assert.Equal(0, SelectedRow(gridForm));

                // Find Next from the menu repeats the search with the tab's text.
                viewer.Click("tsmiViewFindNext");
                Assert.Equal(4, SelectedRow(gridForm));
                // With Search Up checked, Find Next searches upward and Find Previous searches
                // downward.
                Viewer.ClickWhereShown(Viewer.Field<CheckBox>(find, "checkBoxSearchUp"));
                viewer.Click("tsmiViewFindNext");
                Assert.Equal(0, SelectedRow(gridForm));
                viewer.Click("tsmiViewFindPrevious");
                Assert.Equal(4, SelectedRow(gridForm));

                // With Match Case on, "ALPHA" matches no line, so the selection stays at row 4 and
                // the status label names the missing text.
                Viewer.ClickWhereShown(Viewer.Field<CheckBox>(find, "checkBoxMatchCase"));
                Viewer.Controls(findTab).Single(c => c.Name == "textBoxFind").Text = "ALPHA";
                viewer.Click("tsmiViewFindNext");
                Assert.Equal(4, SelectedRow(gridForm));
                Assert.Equal("'ALPHA' was not found.", Viewer.Controls(findTab).Single(c => c.Name == "labelStatus").Text);

                // what the tab remembers is kept for the next start
                var saved = FindData.ItemManager.DefaultItem();
                Assert.Equal("ALPHA", saved.FindText);
                Assert.True(saved.SearchUp && saved.MatchCase);
                // The options switched on above are turned off and saved, so the next start finds
                // them off.
                saved.SearchUp = saved.MatchCase = false;
                FindData.ItemManager.SaveAsDefault(saved);

                split.SplitterDistance = distance;
                var findInFiles = Viewer.Field<TabPage>(find, "tabPageFindInFiles");
                // The Find In Files page holds a control showing the not-available notice.
                Assert.Contains(Viewer.Controls(findInFiles), c => c.Text == "Find In Files is not available in this version. Upgrade today to enable this feature.");
            }
        }

        [Fact]
        public void FindTabPinsUnpinsAndCloses()
        {
            using (var viewer = new Viewer(TestFiles.Write("a", "b")))
            {
                // The Find controller reports whether Find shows as a bottom tab or as a floating
                // popup.
                var controller = viewer.Form.FeatureFormsManager[LogViewerFeatureFormsManager.Find];
                viewer.Click("tsbViewFind");
                Assert.True(controller.IsTabVisible());

                // the tab's own close button (or a middle click on the tab) while it stands before the Line Properties tab, which shows
                Viewer.ClickTab(viewer.BottomTabs, viewer.BottomTabs.SelectedIndex, MouseButtons.Middle);
                Assert.False(controller.IsTabVisible());
                Assert.True(viewer.BottomTabs.SelectedTab.Visible);
                viewer.Click("tsmiViewFind");
                Assert.True(controller.IsTabVisible());
                var find = viewer.Form.FeatureFormsManager.FindFormUserControl;

                // Unpinning moves Find into a floating top-level window and sets ModelessFind, so
                // the tab closes and the popup shows. Pump runs the queued UI work first.
                Viewer.Field<Button>(find, "buttonPinUnpin").PerformClick();
                Viewer.Pump();
                Assert.True(AppConfig.Instance.AppPreferencesConfig.ModelessFind);
                Assert.False(controller.IsTabVisible());
                Assert.True(controller.IsPopupVisible());
                Assert.True(find.FindForm().Visible && find.FindForm().TopLevel);

                // the floating window's own close, then View > Find shows it again
                find.FindForm().Close();
                Viewer.Pump();
                Assert.False(controller.IsPopupVisible());
                viewer.Click("tsmiViewFind");
                Assert.True(controller.IsPopupVisible());

                // The same button docks Find back: ModelessFind clears, the tab shows and the
                // popup hides.
                Viewer.Field<Button>(find, "buttonPinUnpin").PerformClick();
                Viewer.Pump();
                Assert.False(AppConfig.Instance.AppPreferencesConfig.ModelessFind);
                Assert.True(controller.IsTabVisible());
                Assert.False(controller.IsPopupVisible());

                Viewer.Field<Button>(find, "buttonClose").PerformClick();
                Viewer.Pump();
                Assert.False(controller.IsTabVisible());
            }
        }

        [Fact]
        public void GoToLineAndViewSelectionScrollTheLineIntoView()
        {
            using (var viewer = new Viewer(TestFiles.Write(Enumerable.Range(1, 60).Select(i => "line " + i).ToArray())))
            {
                var gridForm = viewer.WaitForRows(60);
                var view = gridForm.GridCtrl.DataGridView;
                gridForm.GridCtrl.Selection.SelectRowAndScrollIntoView(4);
                // the mouse wheel scrolls the view to the end
                for (int i = 0; i < 30; i++)
                {
                    // OnMouseWheel is protected, so it is called through reflection. Each call
                    // passes a delta of -120, one notch down, and thirty notches reach the last
                    // row.
                    typeof(Control).GetMethod("OnMouseWheel", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(view, new object[] { new MouseEventArgs(MouseButtons.None, 0, 5, 5, -120) });
                }
                Viewer.Pump();
                Assert.True(view.Rows[59].Displayed && !view.Rows[4].Displayed);
                // View Selection scrolls the selected row 4 back into view.
                viewer.Click("tsmiViewSelection");
                Viewer.Pump();
                Assert.True(view.Rows[4].Displayed);

                gridForm.GridCtrl.Selection.SelectRowAndScrollIntoView(59);
                Viewer.OnDialog<GoToLineForm>(dialog =>
                {
                    Viewer.Controls(dialog).OfType<NumericUpDown>().Single().Value = 10;
                    Viewer.Button(dialog, "buttonOK").PerformClick();
                });
                viewer.Click("tsmiViewGoToLine");
                Viewer.Pump();
                Assert.Equal(9, SelectedRow(gridForm));
                Assert.True(view.Rows[9].Displayed);
                Assert.Equal("line 10", gridForm.LogFile.LogLines.RowColumnValue(9, 0, -1));
            }
        }
    }
}
