/*
 * Asks for a 1-based line number, limited by the log's row count and preset to the selected row's
 * line. On OK it selects the matching grid row and scrolls it into view.
 */
using System;
using System.Windows.Forms;

namespace TelsaRio.UI
{
    /// <summary>
    /// View > Go To Line: selects the line with the number given and scrolls to it.
    /// </summary>
    public class GoToLineForm : BellavexForm
    {
        private readonly LogFileGridForm _gridForm;
        private readonly NumericUpDown _lineNumber = new NumericUpDown { Name = "numericLine", Minimum = 1, Location = new System.Drawing.Point(12, 30), Width = 150 };

        public GoToLineForm(LogFileGridForm gridForm)
        {
            _gridForm = gridForm;
            DialogLayout.Frame(this, "Go To Line", 260, 100);
            var lines = gridForm.LogFile.LogLines;
            // Kept at 1 or more, so an empty log still has a valid range of 1 to 1.
            _lineNumber.Maximum = Math.Max(1, lines.RowCount);
            if (gridForm.GridCtrl.Selection.SelectedRows.Count > 0)
            {
                // The library's 0-based line number plus one. Math.Max keeps a result below 1,
                // such as -1 + 1 = 0, at the minimum of 1.
                _lineNumber.Value = Math.Max(1, lines.GetLineNumberOfRow(gridForm.GridCtrl.Selection.SelectedRows[0].Index) + 1);
            }
            Controls.Add(new Label { Text = string.Format("Line number (1 - {0}):", _lineNumber.Maximum), Location = new System.Drawing.Point(12, 9), AutoSize = true });
            Controls.Add(_lineNumber);
            DialogLayout.OkCancel(this, ButtonOK_Click);
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // the grid numbers lines from 1, the library from 0
            int row = _gridForm.LogFile.LogLines.GetRowIndexOfLine((int)_lineNumber.Value - 1);
            // A line with no row in the grid leaves the selection as it is. The dialog closes
            // either way.
            if (row != -1)
            {
                _gridForm.GridCtrl.Selection.SelectRowAndScrollIntoView(row);
            }
            DialogResult = DialogResult.OK;
        }
    }
}
