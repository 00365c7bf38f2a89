/*
 * Keeps the status strip last passed to Update and the main status text in static fields. That way
 * SetMainStatus works before any strip is known, and its text is applied on the next Update.
 * Update refills items 0 to 4 from the active log file grid form and the tail setting.
 */
using System.Windows.Forms;
using Bellavex.LogParser;

namespace TelsaRio.UI
{
    /// <summary>
    /// The main form's status strip: the main status text, then the active log file's line counts, selected line and tail.
    /// </summary>
    public static class LogViewerStatusBar
    {
        private static StatusStrip _statusStrip;
        private static string _mainStatus = string.Empty;

        public static void SetMainStatus(string text)
        {
            _mainStatus = text;
            if (_statusStrip != null)
            {
                _statusStrip.Items[0].Text = text;
            }
        }

        public static void Update(StatusStrip statusStrip)
        {
            _statusStrip = statusStrip;
            SetMainStatus(_mainStatus);

            LogFileGridForm form = Program.AppForm.ActiveLogFileGridForm;
            // With no active grid form, lines and selectedRows stay null and items 1 to 3 are
            // blanked.
            var lines = form == null ? null : form.LogFile.LogLines;
            var selectedRows = form == null ? null : form.GridCtrl.Selection.SelectedRows;
            statusStrip.Items[1].Text = lines == null ? string.Empty : "Lines: " + lines.RowCount;
            statusStrip.Items[2].Text = lines == null ? string.Empty : "Shown: " + lines.RowCountFiltered;
            // Line numbers count from zero: a selected row whose line number is 41 shows as Line:
            // 42.
            statusStrip.Items[3].Text = selectedRows == null || selectedRows.Count == 0
                ? string.Empty
                : "Line: " + (lines.GetLineNumberOfRow(selectedRows[0].Index) + 1);
            statusStrip.Items[4].Text = "Tail: " + (AppConfig.Instance.AppPreferencesConfig.FileMonitoringEnabled ? "On" : "Off");
        }
    }
}
