using System;
using System.Collections.Generic;
using NLog;

namespace Bellavex.LogParser
{

    public class FilterSetsTracker
    {
        public delegate void ActiveFilterChangedEventHandler();

        private IFilterSet _activeFilterSet;

        private List<IFilterSet> _redoList;

        private List<IFilterSet> _undoList;

        public FilterSetsTracker()
        {
            Reset();
        }

        /// <summary>
        /// Clears all history without raising ActiveFilterChangedEvent.
        /// </summary>
        public void Reset()
        {
            _activeFilterSet = new FilterSet();
            _undoList = new List<IFilterSet>();
            _redoList = new List<IFilterSet>();
        }

        public event ActiveFilterChangedEventHandler ActiveFilterChangedEvent;
        private void OnActiveFilterChangedEvent()
        {
            if (ActiveFilterChangedEvent != null)
                ActiveFilterChangedEvent();
        }

        /// <summary>
        /// Gets if there are any enabled filters.
        /// </summary>
        public bool FiltersApplied
        {
            get { return _activeFilterSet.FilterApplied; }
        }

        /// <summary>
        /// Gets the active filter set object.
        /// </summary>
        public IFilterSet ActiveFilterSet
        {
            get { return _activeFilterSet; }
        }

        /// <summary>
        /// Gets the number of filter sets currently available to undo.
        /// </summary>
        public int UndoFilterCount
        {
            get { return _undoList.Count; }
        }

        /// <summary>
        /// Gets the number of filter sets currently available to redo.
        /// </summary>
        public int RedoFilterCount
        {
            get { return _redoList.Count; }
        }

        /// <summary>
        /// Copies the active filters for editing
        /// </summary>
        /// <returns></returns>
        public IFilterSet CopyFilters()
        {
            return _activeFilterSet.Copy();
        }

        /// <summary>
        /// Applies the incoming filters as the active filter.
        /// </summary>
        /// <param name="filters"></param>
        public void ApplyFilter(IFilterSet filters)
        {
            // A null set or one equal to the active set is ignored: no undo entry is added, the
            // redo list is kept, and no event fires.
            if (filters == null || filters.Equals(_activeFilterSet))
                return;

            _undoList.Add(_activeFilterSet);
            // Applying a new set starts a new branch of history, so anything that could be redone
            // is discarded.
            _redoList.Clear();

            // The set is stored as passed in; edit a copy from CopyFilters rather than the active
            // set.
            _activeFilterSet = filters;

            OnActiveFilterChangedEvent();
        }

        /// <summary>
        /// Restores the last active filter from the undo queue.
        /// </summary>
        public void UndoFilter()
        {
            if (_undoList.Count == 0)
                return;

            // Both lists act as stacks, with the most recent entry at the end.
            var lastItem = _undoList[_undoList.Count - 1];
            _undoList.RemoveAt(_undoList.Count - 1);

            // The current set goes onto the redo list so RedoFilter can return to it.
            _redoList.Add(_activeFilterSet);

            _activeFilterSet = lastItem;

            OnActiveFilterChangedEvent();
        }

        /// <summary>
        /// Restores the last active filter from the redo queue.
        /// </summary>
        public void RedoFilter()
        {
            if (_redoList.Count == 0)
                return;

            var lastItem = _redoList[_redoList.Count - 1];
            _redoList.RemoveAt(_redoList.Count - 1);

            _undoList.Add(_activeFilterSet);

            _activeFilterSet = lastItem;

            OnActiveFilterChangedEvent();
        }
    }
}
