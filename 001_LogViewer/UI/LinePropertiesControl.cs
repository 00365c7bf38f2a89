using System.Windows.Forms;

namespace TelsaRio.UI
{
    /// <summary>
    /// Each column's name and value of the active log file's selected line.
    /// </summary>
    public class LinePropertiesControl : BellavexTabPageUserControl
    {
        private readonly ListView _listView = new ListView
        {
            Name = "listViewProperties",
            Dock = DockStyle.Fill,
            View = View.Details,
            FullRowSelect = true
        };

        public LinePropertiesControl()
        {
            _listView.Columns.Add("Column", 150);
            _listView.Columns.Add("Value", 600);
            Controls.Add(_listView);
        }

        /// <summary>
        /// The list is cleared first, so it stays empty when there is no active grid form or no
        /// selected row. Only the first selected row is listed, even when several are selected.
        /// </summary>
        public override void UpdateContents(bool activatingTab)
        {
            _listView.Items.Clear();
            LogFileGridForm gridForm = Program.AppForm.ActiveLogFileGridForm;
            if (gridForm == null || gridForm.GridCtrl.Selection.SelectedRows.Count == 0)
            {
                return;
            }
            int row = gridForm.GridCtrl.Selection.SelectedRows[0].Index;
            var lines = gridForm.LogFile.LogLines;
            var columns = lines.ParserDef.Columns.GetDisplayColumns();
            for (int i = 0; i < columns.Count; i++)
            {
                // the name the grid's header shows ("Column" and a number for a column without a name)
                string name = gridForm.GridCtrl.DataGridView.Columns[gridForm.GridCtrl.ColOffsetFirstData + i].HeaderText;
                // Display column i sits at grid column ColOffsetFirstData + i, so the name and the
                // value come from the same column.
                _listView.Items.Add(new ListViewItem(new[] { name, lines.RowColumnValue(row, i, -1) }));
            }
        }
    }
}
