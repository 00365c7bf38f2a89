/*
 * Manages a list of named items of one type, checking, selecting, renaming, saving and deleting
 * each by name.
 */
using System.Collections.Generic;

namespace Bellavex.LogParser
{
    public interface IItemManager
    {
        List<string> Items { get; }

        string ItemTypeName { get; }

        void Delete(string name);
        bool Exists(string name);
        bool Rename(string nameOld, string nameNew);
        void Select(string name);
        bool Save(string name);
    }
}
