/*
 * Checks what the viewer shows at start: the Overview page when no file is given, command line
 * files with their columns and formatted cells, the message box for a missing file, and, through
 * the real Program.Main, that saved splitter distances at either extreme still leave the tab pages
 * showing. StartAndExit runs Main with a timer that waits for the window's content, samples one
 * screen pixel and then exits. The exit lets Main return and the test go on.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bellavex.LogParser;
using Microsoft.Win32;
using TelsaRio.UI;
using Xunit;

namespace TelsaRio.Tests
{
    public class ViewerStartTests
    {
        [Fact]
        public void StartsWithNoFileOnTheOverviewPage()
        {
            using (var viewer = new Viewer())
            {
                Assert.Equal("TelsaRio© Basic", viewer.Form.Text);
                Assert.True(viewer.Item("tsmiFile").Visible);
                Assert.Equal("Overview", viewer.TopTabs.SelectedTab.Text);
                Assert.Empty(viewer.GridForms);
                // With no file open, Close is disabled.
                Assert.False(viewer.Item("tsmiFileClose").Enabled);
            }
        }

        [Fact]
        public void StartsWithFilesOnTheCommandLine()
        {
            var first = TestFiles.Write(TestFiles.NLogLines);
            var second = TestFiles.Write("one", "two", "three");
            using (TestFiles.DefaultNLogParser())
            {
                using (var viewer = new Viewer(first, second))
                {
                    Assert.Equal(2, viewer.GridForms.Count);
                    var grid = viewer.WaitForRows(5, viewer.GridForms[0]).GridCtrl;
                    viewer.WaitForRows(3, viewer.GridForms[1]);
                    var view = grid.DataGridView;
                    var headers = view.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.HeaderText).ToList();
                    // Four leading columns come before the parsed fields: an unnamed one, Line, an
                    // unnamed image column (index 2, checked below) and Delta.
                    Assert.Equal(new[] { "", "Line", "", "Delta", "longdate", "level", "logger", "message" }, headers);
                    // Line numbers start at 1, so row index 1 shows 2.
                    Assert.Equal("2", view.Rows[1].Cells["Line"].FormattedValue);
                    Assert.Equal("01.5000", view.Rows[1].Cells["Delta"].FormattedValue);
                    // Cell ColOffsetFirstData + 2 holds the logger field.
                    Assert.Equal("App.Disk", view.Rows[1].Cells[grid.ColOffsetFirstData + 2].FormattedValue);
                    Assert.IsAssignableFrom<Image>(view.Rows[1].Cells[2].FormattedValue);
                    Assert.Equal("test.log", viewer.TopTabs.TabPages[0].Text);
                }
            }

            string message = null;
            // The handler is registered before the viewer is built, because the message must
            // already be captured when the constructor returns.
            Viewer.OnDialog<Form>(dialog =>
            {
                message = Viewer.MessageText(dialog);
                dialog.Close();
            });
            using (var viewer = new Viewer("/no/such/file.log"))
            {
                Assert.Equal("Unable to open file '/no/such/file.log' because it doesn't exist.", message);
                Assert.Empty(viewer.GridForms);
            }
        }

        /// <summary>
        /// Runs Program.Main until its window shows the files (or the Overview page), then File > Exit;
        /// returns the colour shown at the top left of the tab pages.
        /// </summary>
        static Color StartAndExit(params string[] args)
        {
            var shown = Color.Empty;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                var form = Program.AppForm;
                // The tick returns early until Main's form is visible and, when files were passed,
                // its active grid has rows. With no arguments it waits only for visibility.
                if (form == null || !form.Visible || (args.Length > 0 && (form.ActiveLogFileGridForm?.GridCtrl.DataGridView?.RowCount ?? 0) == 0))
                {
                    return;
                }
                timer.Stop();
                Viewer.Pump();
                // One pixel at (10, 10) of panelBasic is copied from the screen.
                shown = Viewer.ColourShown(Viewer.Field<Panel>(form, "panelBasic"), new Point(10, 10));
                // Exit closes the form, which ends Main's message loop so the Invoke below
                // returns.
                Viewer.Item(form, "tsmiFileExit").PerformClick();
            };
            timer.Start();
            // AppForm is cleared first, so a form left from an earlier run is not mistaken for
            // this one.
            Program.AppForm = null;
            // Main is non-public, hence reflection.
            typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { args });
            timer.Dispose();
            return shown;
        }

        [Fact]
        public void StartExitStartShowsTheFilesAboveTheMdiClientArea()
        {
            // the splitter dragged to the top and saved there
            AppConfig.Instance.AppPreferencesConfig.SplitterDistance = 25;
            AppConfig.Instance.AppPreferencesConfig.ShowTabChart = true;
            // The sampled pixel must not be plain grey; the test takes any other colour as the tab
            // pages showing.
            var grey = Color.FromArgb(128, 128, 128);
            Assert.NotEqual(grey, StartAndExit(TestFiles.Write("a", "b")));
            // a splitter distance saved from a taller window, and no saved window position
            AppConfig.Instance.AppPreferencesConfig.SplitterDistance = 5000;
            // The false argument lets this pass when the key is already gone.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Bellavex\FormSettings\LogViewerForm", false);
            Assert.NotEqual(grey, StartAndExit(TestFiles.Write("a", "b")));
            // A start with no files waits only for the window.
            Assert.NotEqual(grey, StartAndExit());
            // After these runs, the saved distance lies between 1 and 1000, so 5000 was not kept.
            Assert.InRange(AppConfig.Instance.AppPreferencesConfig.SplitterDistance, 1, 1000);
        }
    }
}
