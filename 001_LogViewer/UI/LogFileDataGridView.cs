using System;
using System.Reflection;
using System.Windows.Forms;
using Bellavex.LogParser;

namespace TelsaRio.UI
{
    /// <summary>
    /// The grid of a log file: virtual mode (LogFileGridCtrl supplies the cells), read only, whole rows selected.
    /// </summary>
    public class LogFileDataGridView : DataGridView
    {
        // Mono's DataGridView keeps the row shown first in a field of its own and scrolls in a handler of its scroll
        // bar; its FirstDisplayedScrollingRowIndex only stores the number. Neither exists on Windows.
        private static readonly FieldInfo MonoFirstRow = typeof(DataGridView).GetField("first_row_index", BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// GetField and GetMethod return null where the member does not exist, so every Mono branch
        /// below runs only when these were found.
        /// </summary>
        private static readonly MethodInfo MonoScroll = typeof(DataGridView).GetMethod("OnVScrollBarScroll", BindingFlags.Instance | BindingFlags.NonPublic);

        public LogFileDataGridView()
        {
            VirtualMode = true;
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            Dock = DockStyle.Fill;
            // Running it here makes the grid lines match the preference from the start.
            // LogFileGridCtrl calls it again when preferences change.
            AppPreferencesChanged();
        }

        public void AppPreferencesChanged()
        {
            CellBorderStyle = AppConfig.Instance.AppPreferencesConfig.DisplayGridLines
                ? DataGridViewCellBorderStyle.Single
                : DataGridViewCellBorderStyle.None;
        }

        /// <summary>
        /// The row shown first. Under Mono, too, setting it scrolls that row into view.
        /// </summary>
        public new int FirstDisplayedScrollingRowIndex
        {
            get { return MonoFirstRow == null ? base.FirstDisplayedScrollingRowIndex : (int)MonoFirstRow.GetValue(this); }
            set
            {
                base.FirstDisplayedScrollingRowIndex = value;
                if (MonoScroll != null && value >= 0 && value < RowCount)
                {
                    // Sums the heights of the visible rows above value; hidden rows add nothing.
                    // With rows 22 high and value 10 this gives 220, capped at the bar's Maximum.
                    int offset = 0;
                    for (int row = 0; row < value; row++)
                    {
                        var shared = Rows.SharedRow(row);
                        offset += shared.Visible ? shared.Height : 0;
                    }
                    VerticalScrollBar.Value = Math.Min(offset, VerticalScrollBar.Maximum);
                    // Passing ThumbPosition makes Mono's handler move the view as if the thumb had
                    // been dragged there.
                    MonoScroll.Invoke(this, new object[] { VerticalScrollBar, new ScrollEventArgs(ScrollEventType.ThumbPosition, VerticalScrollBar.Value) });
                }
            }
        }

        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            // Mono sorts the rows of a virtual grid on a header click, Windows does not: there the click only raises its event
            if (MonoFirstRow != null && e.Column.SortMode == DataGridViewColumnSortMode.Automatic)
            {
                e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
            }
            base.OnColumnAdded(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Mono selects the row under a right click: keep a selection that the row is part of, as Windows does
            int row = HitTest(e.X, e.Y).RowIndex;
            // A right click on an unselected row, or outside any row, still goes to the base
            // handler.
            if (e.Button == MouseButtons.Right && row >= 0 && Rows[row].Selected)
            {
                return;
            }
            base.OnMouseDown(e);
        }
    }
}
