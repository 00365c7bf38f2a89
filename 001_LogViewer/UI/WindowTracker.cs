/*
 * Saves and restores a form's position, size and window state as per-user registry integers keyed
 * by the form's type name. RestorePosition uses the saved bounds only if all four values exist and
 * the rectangle touches some screen's working area; otherwise it centers the form. Each value is
 * then clamped or ignored against an approximate total desktop size. SavePosition skips forms
 * hosted in a TabPage and stores the restore bounds for a maximized or minimized window, so the
 * normal size is kept.
 */
using Microsoft.Win32;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TelsaRio.UI
{
    public class WindowTracker
    {
        private readonly string _formName;
        private readonly BellavexForm _form;
        /// <summary>
        /// Computed on the first call and then reused by every instance for the rest of the
        /// process.
        /// </summary>
        private static Rectangle? _totalWorkingArea;

        public WindowTracker(BellavexForm form)
        {
            _form = form;
            // Keying by type name means all instances of one form class share a single saved
            // entry.
            _formName = _form.GetType().Name;
        }

        public void RestorePosition()
        {
            var workAreaRect = TotalWorkingArea();
            var registry = new BellavexRegistry(Registry.CurrentUser);
            var left = registry.GetInt(string.Format(@"Software\Bellavex\FormSettings\{0}\Left", _formName));
            var top = registry.GetInt(string.Format(@"Software\Bellavex\FormSettings\{0}\Top", _formName));
            var width = registry.GetInt(string.Format(@"Software\Bellavex\FormSettings\{0}\Width", _formName));
            var height = registry.GetInt(string.Format(@"Software\Bellavex\FormSettings\{0}\Height", _formName));
            if (left != null &&
                top != null &&
                width != null && height != null &&
                IsRectVisibleOnAnyScreen(new Rectangle(left.Value, top.Value, width.Value, height.Value)))
            {
                // Manual start position makes Left and Top take effect, and Normal state makes the
                // bounds below apply to the normal window.
                _form.StartPosition = FormStartPosition.Manual;
                _form.WindowState = FormWindowState.Normal;
                // Example with a 3840-wide area: a left of -5 becomes 0, 3000 is kept, and 3835
                // exceeds 3830, so Left stays unchanged.
                if (left.Value < 0)
                    _form.Left = 0;
                else if (left.Value <= workAreaRect.Width - 10)
                    _form.Left = left.Value;
                if (top.Value < 0)
                    _form.Top = 0;
                else if (top.Value <= workAreaRect.Height - 10)
                    _form.Top = top.Value;
                // An out-of-range width keeps the current width; height accepts anything from 0 up
                // to the total height.
                if (width.Value >= 10 && width.Value <= workAreaRect.Width)
                    _form.Width = width.Value;
                if (height.Value >= 0 && height.Value <= workAreaRect.Height)
                    _form.Height = height.Value;
                var windowState = registry.GetInt(string.Format(@"Software\Bellavex\FormSettings\{0}\WindowState", _formName));
                // Only Maximized is brought back; a saved Minimized state reopens as Normal.
                _form.WindowState = (windowState != null && windowState.Value == (int)FormWindowState.Maximized
                                         ? FormWindowState.Maximized
                                         : FormWindowState.Normal);
            }
            else
            {
                _form.Center();
            }
        }

        public void SavePosition()
        {
            if (_form.Parent is TabPage)
                return;

            var registry = new BellavexRegistry(Registry.CurrentUser);
            // When the window is not Normal, RestoreBounds gives the rectangle it would return to.
            bool normal = (_form.WindowState == FormWindowState.Normal);
            registry.SetInt(
                string.Format(@"Software\Bellavex\FormSettings\{0}\Left", _formName),
                normal ? _form.Left : _form.RestoreBounds.X);
            registry.SetInt(
                string.Format(@"Software\Bellavex\FormSettings\{0}\Top", _formName),
                normal ? _form.Top : _form.RestoreBounds.Y);
            registry.SetInt(
                string.Format(@"Software\Bellavex\FormSettings\{0}\Width", _formName),
                normal ? _form.Width : _form.RestoreBounds.Width);
            registry.SetInt(
                string.Format(@"Software\Bellavex\FormSettings\{0}\Height", _formName),
                (normal ? _form.Height : _form.RestoreBounds.Height));
            registry.SetInt(
                string.Format(@"Software\Bellavex\FormSettings\{0}\WindowState", _formName),
                (int)_form.WindowState);
        }

        /// <summary>
        /// Adds the widths of distinct X origins and the heights of distinct Y origins. Example:
        /// two 1920x1040 screens at X 0 and 1920, both at Y 0, give 3840x1040, since the Y map
        /// holds one key. Screens that share an origin overwrite each other.
        /// </summary>
        private Rectangle TotalWorkingArea()
        {
            if (_totalWorkingArea != null)
                return _totalWorkingArea.Value;

            var xWidthMap = new Dictionary<int, int>();
            var yHeightMap = new Dictionary<int, int>();
            foreach (var screen in Screen.AllScreens)
            {
                xWidthMap[screen.WorkingArea.X] = screen.WorkingArea.Width;
                yHeightMap[screen.WorkingArea.Y] = screen.WorkingArea.Height;
            }
            int width = 0;
            int height = 0;
            foreach (var item in xWidthMap)
            {
                width += item.Value;
            }
            foreach (var item in yHeightMap)
            {
                height += item.Value;
            }
            _totalWorkingArea = new Rectangle(0, 0, width, height);
            return _totalWorkingArea.Value;
        }

        /// <summary>
        /// A saved rectangle on a monitor that is no longer present intersects nothing, so the form
        /// is centered.
        /// </summary>
        private bool IsRectVisibleOnAnyScreen(Rectangle rect)
        {
            foreach (var screen in Screen.AllScreens)
            {
                if (screen.WorkingArea.IntersectsWith(rect))
                    return true;
            }
            return false;
        }
    }
}
