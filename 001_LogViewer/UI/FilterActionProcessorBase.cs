/*
 * Shared filter actions that all work on the application's active log grid form and do nothing
 * when there is none. Undo and Redo save the grid's selection and then step the log file's filter
 * history, under a wait cursor. Manage and Recent work with the application's saved filter sets
 * and then refresh the recent-filters menu on the main form.
 */
using System.Windows.Forms;

using NLog;

using Bellavex.LogParser;

namespace TelsaRio.UI
{
    public class FilterActionProcessorBase
    {
        /// <summary>
        /// One static logger shared by this class and its subclasses, which write trace messages
        /// through it.
        /// </summary>
        protected static Logger _logger = LogManager.GetCurrentClassLogger ();

        //--------------------------------------------------------------------------

        protected LogFileGridForm ActiveLogViewerGridForm
        {
            get
            {
                // Read fresh on each access, so each method takes it once into a local and
                // null-checks it.
                return (Program.AppForm.ActiveLogFileGridForm);
            }
        }

        //--------------------------------------------------------------------------
        public FilterActionProcessorBase()
        {
        }

        //--------------------------------------------------------------------------
        public void NotifyAppPreferencesChanged()
        {
        }

        //--------------------------------------------------------------------------
        public virtual void Undo()
        {
            LogFileGridForm logFileGrid = ActiveLogViewerGridForm;
            if (logFileGrid == null)
                return;

            using (new WaitCursor())
            {
                _logger.Trace("Undoing filter");
                // The selection is saved before the filter history is stepped. Redo below keeps
                // the same order.
                logFileGrid.GridCtrl.Selection.SaveSelection();
                logFileGrid.GridCtrl.LogFile.Filters.UndoFilter();
            }
        }

        //--------------------------------------------------------------------------
        public virtual void Redo()
        {
            LogFileGridForm logFileGrid = ActiveLogViewerGridForm;
            if (logFileGrid == null)
                return;

            using (new WaitCursor())
            {
                _logger.Trace("Redoing filter");
                logFileGrid.GridCtrl.Selection.SaveSelection();
                logFileGrid.GridCtrl.LogFile.Filters.RedoFilter();
            }
        }

        //--------------------------------------------------------------------------
        public void Manage()
        {
            LogFileGridForm logFileGrid = ActiveLogViewerGridForm;
            if (logFileGrid == null)
                return;

            ManageFiltersForm dialog = new ManageFiltersForm(logFileGrid.LogFile);
            dialog.ShowDialog(Program.AppForm);
            dialog.Dispose();
            // After the dialog closes, whatever its result, the recent-filters list is updated
            // from config and the main form's menu is rebuilt.
            AppConfig.Instance.AppPreferencesConfig.FiltersMRUUpdate();
            Program.AppForm.UpdateMenuFiltersMRU();
        }

        //--------------------------------------------------------------------------
        public virtual void Recent(string filterSetName)
        {
            // A name found among the saved sets is applied to the active grid's log file and added
            // to the recent list. A name that is no longer found is removed from that list. The
            // menu is then refreshed in both cases, except when the set exists but no grid is
            // active, which returns early.
            IFilterSet filterSet = AppConfig.Instance.FilterSets.GetFilterSet(filterSetName);
            if (filterSet != null)
            {
                LogFileGridForm logFileGrid = ActiveLogViewerGridForm;
                if (logFileGrid == null)
                    return;

                logFileGrid.LogFile.Filters.ApplyFilter(filterSet);
                AppConfig.Instance.AppPreferencesConfig.FiltersMRUList.AddItem(filterSet.Name, true);
            }
            else
            {
                AppConfig.Instance.AppPreferencesConfig.FiltersMRUList.RemoveItem(filterSetName);
            }

            Program.AppForm.UpdateMenuFiltersMRU();
        }
        //--------------------------------------------------------------------------
        public virtual void RestoreFilterFromSavedSettings(LogFile logFile, FileSettings fileSettings)
        {
         }
    }
}
