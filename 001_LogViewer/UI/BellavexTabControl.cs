/*
 * Draws its own tabs, each as a filled rectangle with an icon, its text and an X close button in
 * the top-right corner. Moving the mouse hit-tests every tab's close button. Only the button whose
 * hover state changed is repainted: red while hovered, normal when the pointer moves off it or
 * leaves the control. _lastCloseButtonTabIndex carries the hovered tab between the move, leave and
 * click handlers. A click on the selected tab's X, or a middle-click on any tab, raises OnClose
 * with that tab's index; the control does not remove the page itself.
 */
using TelsaRio.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TelsaRio.UI
{
    public class BellavexTabControl : TabControl
    {
        private IContainer components;

        /// <summary>
        /// Raised only when a handler is attached; the subscriber does the actual closing.
        /// </summary>
        public event OnTabClose OnClose;

        //
        // UI rendering
        //
        private static SolidBrush _inactiveTabBrush = new SolidBrush(Color.LightGray);
        private static SolidBrush _activeTabBrush = new SolidBrush(Color.FromArgb(255, 255, 192));
        private static Pen _activePen = new Pen(Color.DarkGray, 2f);
        private static Pen _inactivePen = new Pen(Color.White, 2f);
        private static Pen _highlightPen = new Pen(Color.Red, 2f);
        private static Pen _activeBackground = new Pen(Color.FromArgb(255, 255, 192));
        private static Pen _inactiveBackground = new Pen(Color.LightGray);

        /// <summary>
        /// -1 means no close button is hovered; otherwise it holds the index of the tab whose X is
        /// drawn red.
        /// </summary>
        private int _lastCloseButtonTabIndex = -1;
        /// <summary>
        /// These four values give the X's geometry: a 9x9 box whose right edge sits 7 px inside the
        /// tab's right edge and whose top sits 7 px below the tab's top. Drawing and hit-testing
        /// both read them, so the clickable area follows any change.
        /// </summary>
        private int _pixelsFromRight = 7;
        private int _pixelWidth = 9;
        private int _pixelsFromTop = 7;
        private int _pixelHeight = 9;

        //
        // Tabs
        //
        public BellavexTabControl()
        {
            // DrawTab takes each page's icon from this list by its ImageIndex, so pages must use
            // indices 0 to 4 in this order.
            ImageList = new ImageList();
            ImageList.Images.Add(Resources.LogViewer);
            ImageList.Images.Add(Resources.Chart);
            ImageList.Images.Add(Resources.LineProperties);
            ImageList.Images.Add(Resources.Find);
            ImageList.Images.Add(Resources.FolderWatcher);
            ShowToolTips = true;

            Font = new Font(FontFamily.GenericMonospace, 10.0f, FontStyle.Regular);
            InitializeComponent();
        }

        private bool IsMouseOverCloseButton(MouseEventArgs e, int index)
        {
            int margin = 2;
            RectangleF r = GetTabRect(index);
            // The drawn X box is widened by a 2 px margin on every side. For a tab at X=100 with
            // width 120 and top 0: the left edge is 220-(7+9+2)=202 and the top is 7-2=5, giving a
            // 13x13 area. That covers the X drawn from 204 to 213 with 2 px to spare.
            r = new RectangleF(r.X + r.Width - (_pixelsFromRight + _pixelWidth + margin), r.Top + _pixelsFromTop - margin, _pixelWidth + margin * 2, _pixelHeight + margin * 2);
            return r.Contains(new Point(e.X, e.Y));
        }

        private void DrawCloseButton(Graphics graphics, RectangleF tabTextRect, bool active, bool highlight = false)
        {
            var pen = active ? _activePen : _inactivePen;
            if (highlight) pen = _highlightPen;

            float x2 = tabTextRect.X + tabTextRect.Width;
            // Two diagonals of the 9x9 box form the X; the pen says whether it is active, inactive
            // or hovered.
            graphics.DrawLine(pen, x2 - _pixelsFromRight - _pixelWidth, tabTextRect.Top + _pixelsFromTop, x2 - _pixelsFromRight, tabTextRect.Top + _pixelsFromTop + _pixelHeight);
            graphics.DrawLine(pen, x2 - _pixelsFromRight - _pixelWidth, tabTextRect.Top + _pixelsFromTop + _pixelHeight, x2 - _pixelsFromRight, tabTextRect.Top + _pixelsFromTop);
        }

        private void DrawTabColor(Graphics graphics, GraphicsPath graphicsPath, bool active)
        {
            var brush = active ? _activeTabBrush : _inactiveTabBrush;
            graphics.FillPath(brush, graphicsPath);

            // The border pen is created and disposed on each call, unlike the shared static
            // brushes.
            using (var pen = new Pen(SystemColors.ActiveBorder))
            {
                graphics.DrawPath(pen, graphicsPath);
            }
        }

        private void DrawTab(Graphics graphics, int index, bool highlight = false)
        {
            if (index == -1 || index > TabCount) return;

            // The selected tab gets the pale yellow fill and a dark gray X; other tabs get light
            // gray with a white X.
            bool active = (index == SelectedIndex);
            var tabTextRect = GetTabRect(index);

            var graphicsPath = new GraphicsPath();
            graphicsPath.AddRectangle(tabTextRect);

            DrawTabColor(graphics, graphicsPath, active);
            DrawCloseButton(graphics, tabTextRect, active, highlight);

            // The icon sits 3 px in from the corner, and the text below is shifted 20 px right to
            // clear it.
            graphics.DrawImage(
                ImageList.Images[TabPages[index].ImageIndex],
                tabTextRect.X + 3,
                tabTextRect.Y + 3);

            //
            // Draw text
            //
            var text = TabPages[index].Text;
            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Near;

            tabTextRect.Offset(20, 3);

            using (var brush = new SolidBrush(TabPages[index].ForeColor))
                graphics.DrawString(text, Font, brush, tabTextRect, stringFormat);
            stringFormat.Dispose();
            graphicsPath.Dispose();
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Bounds != RectangleF.Empty)
            {
                // Called for each tab because InitializeComponent sets OwnerDrawFixed.
                DrawTab(e.Graphics, e.Index);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Restores the hovered X to its normal colour, because no further mouse-move will
            // arrive to clear it.
            if (_lastCloseButtonTabIndex != -1)
            {
                Graphics graphics = CreateGraphics();
                DrawCloseButton(graphics, GetTabRect(_lastCloseButtonTabIndex), _lastCloseButtonTabIndex == SelectedIndex, false);
                _lastCloseButtonTabIndex = -1;
                graphics.Dispose();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (!DesignMode)
            {
                // The hover state is reset before the scan, so it ends as -1 when no close button
                // is under the pointer.
                var oldIndex = _lastCloseButtonTabIndex;
                _lastCloseButtonTabIndex = -1;
                for (int x = 0; x < TabCount; x++)
                {
                    if (IsMouseOverCloseButton(e, x))
                    {
                        // Repaints only when the hovered tab changes, not on every pixel of
                        // movement within the same button.
                        if (oldIndex != x)
                        {
                            Graphics graphics = CreateGraphics();
                            DrawCloseButton(graphics, GetTabRect(x), x == SelectedIndex, true);
                            graphics.Dispose();
                        }
                        _lastCloseButtonTabIndex = x;
                        break;
                    }
                }

                // The previously hovered X is repainted normally once the pointer has left it,
                // whether or not it is now over another tab's X.
                if (oldIndex != -1 && oldIndex != _lastCloseButtonTabIndex)
                {
                    Graphics graphics = CreateGraphics();
                    DrawCloseButton(graphics, GetTabRect(oldIndex), oldIndex == SelectedIndex, false);
                    graphics.Dispose();
                }
            }
        }

        //
        // Click on the close button to close tab
        //
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!DesignMode)
            {
                // Any mouse button pressed on the selected tab's X closes it. The early return
                // skips the base handler, so the click does not also select a tab.
                if (SelectedIndex != -1 && IsMouseOverCloseButton(e, SelectedIndex) && OnClose != null)
                {
                    OnClose(this, new TabCloseEventArgs(SelectedIndex));
                    // Cleared because the handler may remove the tab at that index.
                    _lastCloseButtonTabIndex = -1;
                    return;
                }
                // A middle-click is checked only after the close-button test has not fired.
                CloseIfMiddleButtonClick(e);
            }
            // Mono's tab control selects the clicked tab in its own mouse down handling
            base.OnMouseDown(e);
        }

        private void CloseIfMiddleButtonClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                for (int x = 0; x < TabCount; x++)
                {
                    // The first tab whose rectangle contains the pointer is closed; the loop stops
                    // even when no handler is attached.
                    if (GetTabRect(x).Contains(e.Location))
                    {
                        if (OnClose != null)
                        {
                            OnClose(this, new TabCloseEventArgs(x));
                            _lastCloseButtonTabIndex = -1;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when nothing is selected or when the selected page is not a
        /// BellavexTabPage.
        /// </summary>
        public BellavexTabPageForm SelectedForm
        {
            get
            {
                BellavexTabPage bellavexTabPage = SelectedTab as BellavexTabPage;
                if (bellavexTabPage != null)
                {
                    return bellavexTabPage.Form;
                }

                return null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.SuspendLayout();
            // 
            // BellavexTabControl
            // 
            this.DrawMode = TabDrawMode.OwnerDrawFixed;
            this.TabStop = false;
            this.ResumeLayout(false);
        }

        #region EventArgs
        /// <summary>
        /// Carries the index of the tab to close, as it was when the click happened.
        /// </summary>
        public class TabCloseEventArgs : EventArgs
        {
            public int TabIndex { get; set; }

            public TabCloseEventArgs(int tabIndex)
            {
                TabIndex = tabIndex;
            }
        }

        public delegate void OnTabClose(object sender, TabCloseEventArgs e);
        #endregion
    }
}
