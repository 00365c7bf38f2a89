/*
 * Checks the three ways the viewer opens log files: the File > Open dialog with two paths typed at
 * once, a file dropped on the window, and the recent files list in the File menu. The recent list
 * is read by a second viewer started after the first is closed, so the two using blocks must run
 * in this order.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bellavex.LogParser;
using TelsaRio.UI;
using Xunit;

namespace TelsaRio.Tests
{
    public class ViewerFileTests
    {
        [Fact]
        public void OpensFilesByDialogRecentListAndDragAndDrop()
        {
            var first = TestFiles.Write("a1", "a2");
            // The second file shares the first's directory, so the last open directory has one
            // expected value whichever file the dialog reports.
            var second = Path.Combine(Path.GetDirectoryName(first), "second.log");
            File.WriteAllLines(second, new[] { "b1", "b2", "b3" });
            var dropped = TestFiles.Write("c1");

            using (var viewer = new Viewer())
            {
                // File > Open, two files picked in the dialog
                Viewer.OnDialog<Form>(dialog =>
                {
                    // The file dialog is found by its controls: the editable combo box takes both
                    // paths, each quoted, and the button reading Open once its & mnemonic is
                    // removed confirms them.
                    Viewer.Controls(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text =
                        "\"" + first + "\" \"" + second + "\"";
                    Viewer.Controls(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
                });
                // The handler is registered before the click because the dialog is modal, and the
                // click returns only after the timer's action has closed it.
                viewer.Click("tsmiFileOpen");
                // The names are sorted before comparing, so tab order does not matter.
                Assert.Equal(new[] { second, first }, viewer.GridForms.Select(f => f.LogFile.FileName).OrderBy(n => n));
                Assert.Equal(Path.GetDirectoryName(first), AppConfig.Instance.AppPreferencesConfig.LastOpenDir);

                // drag & drop on the window
                var data = new DataObject(DataFormats.FileDrop, new[] { dropped });
                // OnDragDrop is protected, so reflection calls it with a FileDrop payload.
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(viewer.Form, new object[] { new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.All) });
                Assert.Equal(dropped, viewer.Active.LogFile.FileName);
                viewer.WaitForRows(1);
            }

            // the recent files in the File menu
            using (var viewer = new Viewer())
            {
                var recent = viewer.Item("tsmiFile") as ToolStripMenuItem;
                var item = recent.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == first);
                // The dropped file, opened last, must be the first recent entry that starts with a
                // slash.
                Assert.Equal(dropped, recent.DropDownItems.Cast<ToolStripItem>().First(i => i.Text.StartsWith("/")).Text);
                item.PerformClick();
                Assert.Equal(first, viewer.Active.LogFile.FileName);
                viewer.WaitForRows(2);
            }
        }
    }
}
