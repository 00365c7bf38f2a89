using System.Windows.Forms;
using Bellavex.LogParser;

namespace TelsaRio.UI
{
    /// <summary>
    /// The grid of a log file: virtual mode (LogFileGridCtrl supplies the cells), read only, whole rows selected.
    /// </summary>
    public class LogFileDataGridView : DataGridView
    {
        public LogFileDataGridView()
        {
            VirtualMode = true;
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            Dock = DockStyle.Fill;
            AppPreferencesChanged();
        }

        public void AppPreferencesChanged()
        {
            CellBorderStyle = AppConfig.Instance.AppPreferencesConfig.DisplayGridLines
                ? DataGridViewCellBorderStyle.Single
                : DataGridViewCellBorderStyle.None;
        }
    }
}
