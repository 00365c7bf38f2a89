/*
 * Keeps a list of file names, newest first by default, capped at MAX_MRU_ITEMS. Duplicates are
 * removed case-insensitively, and OnListChanged is raised after each add and after any removal
 * that changed the list.
 */
using System.Collections.Generic;

namespace Bellavex.LogParser
{
    public class MostRecentlyUsedList
    {
        /// <summary>
        /// Public and writable, so lowering it trims the list on the next AddItem.
        /// </summary>
        public static int MAX_MRU_ITEMS = 10;
        private List<string> _list;

        public delegate void ListChanged();

        public event MostRecentlyUsedList.ListChanged OnListChanged;

        public MostRecentlyUsedList()
        {
            _list = new List<string>();
        }

        public List<string> CopyList
        {
            get
            {
                var list = new List<string>();
                list.AddRange(_list);
                return list;
            }
        }

        /// <summary>
        /// Every case-insensitive match, under current culture rules, is removed before the insert,
        /// so a name appears once. With 10 items and a new name added at the top, the count reaches
        /// 11 and the entry at index 10 is dropped.
        /// </summary>
        public void AddItem(string filename, bool addToTop = true)
        {
            // make sure item is removed from existing location (if any)
            for (var x = _list.Count - 1; x >= 0; --x)
            {
                if (string.Compare(_list[x], filename, true) == 0)
                {
                    _list.RemoveAt(x);
                }
            }

            if (addToTop)
            {
                _list.Insert(0, filename);
            }
            else
            {
                _list.Add(filename);
            }

            if (_list.Count >= MAX_MRU_ITEMS)
            {
                _list.RemoveRange(MAX_MRU_ITEMS, _list.Count - MAX_MRU_ITEMS);
            }

            NotifyListChanged();
        }

        /// <summary>
        /// Raises no change event, unlike AddItem and RemoveItem.
        /// </summary>
        public void Clear()
        {
            _list.Clear();
        }

        public void RemoveItem(string filename)
        {
            bool notify = false;

            for (var x = _list.Count - 1; x >= 0; --x)
            {
                if (string.Compare(_list[x], filename, true) == 0)
                {
                    _list.RemoveAt(x);
                    notify = true;
                }
            }

            if (notify)
            {
                NotifyListChanged();
            }
        }

        private void NotifyListChanged()
        {
            if (OnListChanged != null)
            {
                OnListChanged();
            }
        }
    }
} // end namespace
