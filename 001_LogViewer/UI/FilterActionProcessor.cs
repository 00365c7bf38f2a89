/*
 * Turns the user's filter actions into filter changes on the active log grid. Most actions go
 * through ApplyFilter, which copies the grid's current filter set, lets a delegate add or remove
 * filters on that copy, and applies the copy back to the grid. If no grid is active, or the copy
 * is not a FilterSet, nothing happens. Clear instead applies a fresh FilterSet, and FilterButton
 * applies whatever the filter dialog returns.
 */
using System;
using System.Windows.Forms;

using Bellavex.LogParser;

namespace TelsaRio.UI
{
    public class FilterActionProcessor : FilterActionProcessorBase , IFilterActionProcessor
    {
        public FilterActionProcessor(Control advancedControl)
        {
            // The advanced control passed in is hidden as soon as the processor is built.
            advancedControl.Visible = false;
        }

        #region IFilterActionProcessor Members
        public void Apply()
        {
        }

        public void AddFilter(int column, string value, Filter.CompareTypes compare)
        {
            ApplyFilter((FilterSet newFilterSet) =>
                {
                    // Adds one string filter, joined with And, for the given column, value and
                    // comparison.
                    Filter filter = new FilterString(column, value, compare, Filter.AndOrTypes.And, false);
                    newFilterSet.Add(filter);
                }
            );
        }

        public void AddDateTimeFilter( DateTime dateTime, bool greaterOrEqual)
        {
            ApplyFilter(
                (FilterSet newFilterSet) =>
                {
                    newFilterSet.Add(new FilterDate(dateTime,greaterOrEqual));
                }
            );
        }

        public void AddDateTimeRangeFilter(DateTime dtGreaterThanOrEqual, DateTime dtLessThanOrEqual)
        {
            ApplyFilter(
                (FilterSet newFilterSet) =>
                {
                    newFilterSet.Add(new FilterDate(dtGreaterThanOrEqual, true));
                    // Both bounds go into the same copied set, so the whole range reaches the grid
                    // in a single FilterApply call.
                    newFilterSet.Add(new FilterDate(dtLessThanOrEqual, false));
                }
            );
        }

        public void Clear()
        {
            LogFileGridForm logFileGrid = ActiveLogViewerGridForm;
            // An empty FilterSet replaces the current one. If no grid is active, nothing is done.
            logFileGrid?.GridCtrl.FilterApply(new FilterSet());
        }

        public void FilterButton()
        {
            LogFileGridForm logFileGrid = ActiveLogViewerGridForm;
            if (logFileGrid == null)
                return;

            // The dialog is built from the grid's log file. Its filters are applied only when it
            // closes with OK, and it is disposed once ShowDialog returns.
            FilterForm dialog = new FilterForm(logFileGrid.GridCtrl.LogFile);
            if (DialogResult.OK == dialog.ShowDialog(Program.AppForm))
                logFileGrid.GridCtrl.FilterApply(dialog.GetFilters);
            dialog.Dispose();
        }

        public void SeverityButtonClick(ToolStripButton tsb, SeverityFilter.SeverityTypes type)
        {
            LogFileGridForm logFileGrid = ActiveLogViewerGridForm;
            if (logFileGrid == null)
                return;

            SeverityFilter filter = AppConfig.Instance.AppPreferencesConfig.SeverityFilters.GetSeverityFilter(type);
            _logger.Trace($"Severity filter '{filter?.Text}' {tsb.Checked}");

            // A severity type with no configured filter gives null, and nothing changes. Otherwise
            // a checked button adds a NotContains filter for the severity text on the parser's
            // severity column, and an unchecked button removes it.
            if (filter != null)
            {
                if (!tsb.Checked)
                    FilterRemove(filter.Text, logFileGrid.GridCtrl.LogFile.LogLines.ParserDef.SeverityColumn);
                else
                    FilterAdd(filter.Text, logFileGrid.GridCtrl.LogFile.LogLines.ParserDef.SeverityColumn);
            }
        }

        private void FilterRemove(string sValue, int iColumn)
        {
            ApplyFilter(
                (FilterSet newFilterSet) =>
                {


                    // Removal passes a new FilterString built with the same arguments that
                    // FilterAdd uses for this value and column.
                    newFilterSet.Remove(new FilterString(iColumn, sValue, Filter.CompareTypes.NotContains, Filter.AndOrTypes.And, true));
                }
            );
        }

        private void FilterAdd(string sValue, int iColumn)
        {
            ApplyFilter(
                (FilterSet newFilterSet) =>
                {
                    newFilterSet.Add(new FilterString(iColumn, sValue, Filter.CompareTypes.NotContains, Filter.AndOrTypes.And, true));
                }
            );
        }

        private void ApplyFilter(AddFiltersToSet methodAddFilters)
        {
            LogFileGridForm logFileGrid = ActiveLogViewerGridForm;
            if (logFileGrid == null)
                return;

            // Filters are changed on a copy and then applied as a whole, rather than edited in
            // place on the log file.
            FilterSet newFilterSet = logFileGrid.GridCtrl.LogFile.Filters.CopyFilters() as FilterSet;
            if (newFilterSet == null)
                return;

            methodAddFilters(newFilterSet);

            logFileGrid.GridCtrl.FilterApply(newFilterSet);
        }

        /// <summary>
        /// Callback that edits the copied set before ApplyFilter hands it to the grid.
        /// </summary>
        public delegate void AddFiltersToSet(FilterSet newFilterSet);

        #endregion
    }
}
