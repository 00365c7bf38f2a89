using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Bellavex.LogParser;
using TelsaRio.UI;
using Xunit;

namespace TelsaRio.Tests
{
    /// <summary>
    /// The running viewer as Program.Main joins it, driven the way a user does: menu items, buttons, dialogs.
    /// </summary>
    sealed class Viewer : IDisposable
    {
        public LogViewerForm Form { get; }

        /// <summary>
        /// The factory is set before the form exists, as Program.Main does. The pump lets the shown
        /// form create its handles and start loading.
        /// </summary>
        public Viewer(params string[] files)
        {
            Program.Factory = new LogViewerObjectFactory();
            Form = new LogViewerForm(files);
            Form.Show();
            Pump();
        }

        /// <summary>Pumps the message loop (and so the grid's timer) until the condition holds.</summary>
        public static void WaitFor(Func<bool> condition, string what = "condition")
        {
            // Gives up after 15 s. DoEvents runs WinForms timers on this thread, and the sleep
            // keeps the loop from spinning.
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < 15000, "timed out waiting for " + what);
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static void Pump(int milliseconds = 300)
        {
            var watch = Stopwatch.StartNew();
            WaitFor(() => watch.ElapsedMilliseconds > milliseconds);
        }

        /// <summary>A private field of a form or control, such as a context menu's item.</summary>
        public static T Field<T>(object owner, string name)
        {
            // Walks the base types because GetField does not return private fields declared in a
            // base class.
            for (var type = owner.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            // No type in the chain has the field, so a renamed field fails the test here.
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>
        /// Depth first: each control comes before its children.
        /// </summary>
        public static IEnumerable<Control> Controls(Control root)
        {
            foreach (Control child in root.Controls)
            {
                yield return child;
                foreach (var grandChild in Controls(child))
                {
                    yield return grandChild;
                }
            }
        }

        /// <summary>A button of a dialog, by its Name.</summary>
        public static Button Button(Control dialog, string name)
        {
            // Single throws when no button, or more than one, has the name.
            return Controls(dialog).OfType<Button>().Single(button => button.Name == name);
        }

        /// <summary>
        /// Recurses into drop-downs so nested menu items are found too.
        /// </summary>
        static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                var dropDown = item as ToolStripDropDownItem;
                if (dropDown != null)
                {
                    foreach (var child in Items(dropDown.DropDownItems))
                    {
                        yield return child;
                    }
                }
            }
        }

        /// <summary>A menu item or toolbar button of the main window, by its Name.</summary>
        public ToolStripItem Item(string name) => Item(Form, name);

        public static ToolStripItem Item(Form form, string name)
        {
            // The name must be unique across all tool strips of the form, or Single throws.
            return Controls(form).OfType<ToolStrip>().SelectMany(strip => Items(strip.Items)).Single(item => item.Name == name);
        }

        /// <summary>
        /// A disabled item fails here rather than a click that does nothing. Afterwards any
        /// exception from an OnDialog action is rethrown.
        /// </summary>
        public void Click(string name)
        {
            var item = Item(name);
            Assert.True(item.Enabled, name + " is disabled");
            item.PerformClick();
            Pump(100);
            ThrowDialogFailure();
        }

        static void ThrowDialogFailure()
        {
            // Read and cleared together: the field is static, so a failure is reported once and
            // not in a later test.
            var failure = dialogFailure;
            dialogFailure = null;
            if (failure != null)
            {
                throw new Exception("in a dialog: " + failure.Message, failure);
            }
        }

        public BellavexTabControl TopTabs => Field<BellavexTabControl>(Form, "bellavexTabControlTop");

        public BellavexTabControl BottomTabs => Field<BellavexTabControl>(Form, "bellavexTabControlBottom");

        public LogFileGridForm Active => Form.ActiveLogFileGridForm;

        public List<LogFileGridForm> GridForms
        {
            get
            {
                var forms = new List<LogFileGridForm>();
                Form.LoopOverEveryGridForm(forms.Add);
                return forms;
            }
        }

        /// <summary>Waits until the active file's grid shows the number of rows.</summary>
        public LogFileGridForm WaitForRows(int rows, LogFileGridForm gridForm = null)
        {
            gridForm = gridForm ?? Active;
            // The grid's DataGridView is null until it is built, so that check comes first.
            WaitFor(() => gridForm.GridCtrl.DataGridView != null && gridForm.GridCtrl.DataGridView.RowCount == rows, rows + " rows");
            return gridForm;
        }

        public string StatusText => Field<StatusStrip>(Form, "statusStrip").Items[0].Text;

        /// <summary>A click of a mouse button on a control, as the window system sends it: button down, button up.</summary>
        public static void MouseClick(Control control, MouseButtons button, int x, int y)
        {
            // WM_LBUTTONDOWN, WM_RBUTTONDOWN, WM_MBUTTONDOWN (the button up message follows each) and their MK_ flags
            int down = button == MouseButtons.Left ? 0x201 : button == MouseButtons.Right ? 0x204 : 0x207;
            // lParam packs y into the high word and x into the low one: x 5, y 10 gives 0xA0005.
            int flag = button == MouseButtons.Left ? 0x1 : button == MouseButtons.Right ? 0x2 : 0x10;
            // WndProc is called directly so the messages reach the control at once, without a real
            // mouse or focus.
            var wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            // The button-up message carries no button flag, since no button is held after it.
            foreach (var message in new[] { Message.Create(control.Handle, down, (IntPtr)flag, (IntPtr)((y << 16) | x)),
                                            Message.Create(control.Handle, down + 1, IntPtr.Zero, (IntPtr)((y << 16) | x)) })
            {
                wndProc.Invoke(control, new object[] { message });
            }
            Pump(100);
        }

        /// <summary>A left click on the middle of a control where it shows: the topmost control at that point gets it.</summary>
        public static void ClickWhereShown(Control control)
        {
            var screen = control.PointToScreen(new System.Drawing.Point(control.Width / 2, control.Height / 2));
            Control target = control.FindForm();
            // Each step takes the visible child under the point until there is none. The click
            // goes to the topmost control there, not necessarily to the one passed in.
            for (var child = target; child != null; child = target.GetChildAtPoint(target.PointToClient(screen), GetChildAtPointSkip.Invisible))
            {
                target = child;
            }
            var point = target.PointToClient(screen);
            MouseClick(target, MouseButtons.Left, point.X, point.Y);
        }

        /// <summary>The colour shown on screen at a point of a control.</summary>
        public static System.Drawing.Color ColourShown(Control control, System.Drawing.Point point)
        {
            using (var pixel = new System.Drawing.Bitmap(1, 1))
            {
                using (var graphics = System.Drawing.Graphics.FromImage(pixel))
                {
                    // Copies from the screen, so the form must be shown and not covered at that
                    // point.
                    graphics.CopyFromScreen(control.PointToScreen(point), System.Drawing.Point.Empty, new System.Drawing.Size(1, 1));
                }
                return pixel.GetPixel(0, 0);
            }
        }

        /// <summary>A click on a tab of a tab control.</summary>
        public static void ClickTab(TabControl tabs, int index, MouseButtons button = MouseButtons.Left)
        {
            var tab = tabs.GetTabRect(index);
            // 5 px in from the tab's left edge, halfway down.
            MouseClick(tabs, button, tab.X + 5, tab.Y + tab.Height / 2);
        }

        /// <summary>A right click on a cell of the grid, which opens the grid's menu on it.</summary>
        public static void RightClickCell(LogFileGridForm gridForm, int row, int column)
        {
            var cell = gridForm.GridCtrl.DataGridView.GetCellDisplayRectangle(column, row, false);
            // 2 px inside the cell's top-left corner, so the click lands in the cell.
            MouseClick(gridForm.GridCtrl.DataGridView, MouseButtons.Right, cell.X + 2, cell.Y + 2);
        }

        /// <summary>Clicks an item of the grid's menu.</summary>
        public static void ClickGridMenu(LogFileGridForm gridForm, string name)
        {
            // The grid menu's items are fields of the grid control.
            Viewer.Field<ToolStripMenuItem>(gridForm.GridCtrl, name).PerformClick();
            Viewer.Pump(100);
            ThrowDialogFailure();
        }

        /// <summary>Runs the action on the dialog that opens next, from the message loop that shows it.</summary>
        static Exception dialogFailure;

        /// <summary>
        /// Call before the click that opens the dialog. A modal dialog blocks the caller, so the 50
        /// ms timer checks for it from inside the dialog's own message loop.
        /// </summary>
        public static void OnDialog<T>(Action<T> action) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // Only a visible modal form of type T counts. If several are open, the first is
                // used.
                var dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f.Modal);
                if (dialog != null)
                {
                    // Stopped before the action so it runs once, even if the action opens another
                    // dialog.
                    timer.Stop();
                    timer.Dispose();
                    try
                    {
                        action(dialog);
                    }
                    catch (Exception e2)
                    {
                        // an exception would end in the program's error box: close the dialog, fail the test after
                        dialogFailure = e2;
                        // Closing ends the modal loop so the pending Click returns and
                        // ThrowDialogFailure reports the error.
                        dialog.Close();
                    }
                }
            };
            timer.Start();
        }

        /// <summary>The text of a message box (Mono's MessageBox draws it: it keeps the text in a field).</summary>
        public static string MessageText(Form messageBox) => Field<string>(messageBox, "msgbox_text");

        /// <summary>Closes the window as File > Exit does: settings and window position are written.</summary>
        public void Dispose()
        {
            // File > Exit may already have disposed the form.
            if (!Form.IsDisposed)
            {
                Form.Close();
                Form.Dispose();
            }
            Pump(100);
        }
    }
}
