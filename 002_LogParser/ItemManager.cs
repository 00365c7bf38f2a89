using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Bellavex.LogParser
{
    public class ItemManager<T> : IItemManager where T : new()
    {
        string _path;
        string _itemTypeName;

        /// <summary>
        /// With no path, items live in a folder named after the item type under the app preferences
        /// folder.
        /// </summary>
        public ItemManager(string itemTypeName, string path = null)
        {
            _itemTypeName = itemTypeName;

            // This documents support. By default set as setting type.
            _path = path;
            if (path == null)
            {
                _path = System.IO.Path.Combine(AppConfig.AppPreferencesFolder(), ItemTypeName);
            }
        }

        /// <summary>
        /// Gets the item type identifier (i.e. Highlight, Filter)
        /// </summary>
        public string ItemTypeName
        {
            get { return _itemTypeName; }
        }

        /// <summary>
        /// Gets the list of available items
        /// </summary>
        public List<string> Items
        {
            get
            {
                var items = new List<string>();

                // No folder yet means no items; Save creates the folder on first write.
                if (!Directory.Exists(_path))
                    return items;

                // Verify file can be deserialized
                foreach (var item in Directory.GetFiles(_path, AllItemsFilter))
                {
                    string name;
                    if (ItemNameFromFileName(item, out name))
                    {
                        // Restore returns new T() for a missing or unparsable file, so only
                        // content that deserialises to null drops a name here.
                        var restoredItem = Restore(item);
                        if (restoredItem != null)
                            items.Add(name);
                    }
                }
                return items;
            }
        }

        /// <summary>
        /// Deletes the named item
        /// </summary>
        /// <param name="name"></param>
        public void Delete(string name)
        {
            var filename = ItemFileName(name);
            if (File.Exists(filename))
                File.Delete(filename);
        }

        public bool Exists(string name)
        {
            var filename = ItemFileName(name);
            return File.Exists(filename);
        }

        /// <summary>
        /// Copies then deletes, overwriting any item already called nameNew. Returns false only
        /// when the old file is missing.
        /// </summary>
        public bool Rename(string nameOld, string nameNew)
        {
            var oldFile = ItemFileName(nameOld);
            var newFile = ItemFileName(nameNew);
            if (!File.Exists(oldFile))
                return false;

            File.Copy(oldFile, newFile, true);
            Delete(nameOld);

            return true;
        }

        public void Select(string name)
        {
            // Item gives new T() for a missing file, so the Exists check stops an unknown name
            // from overwriting the default with an empty item.
            var item = Item(name);
            if (item != null && Exists(name))
                SaveAsDefault(item);
        }

        /// <summary>
        /// Saves the current default information to the named item
        /// </summary>
        /// <param name="name"></param>
        public bool Save(string name)
        {
            // Restore from the default item and save as the item name
            var item = Restore(Path.Combine(_path, DefaultItemName));
            // Copies the default item into the named file. When there is no default file, a new
            // T() is saved.
            return Save(ItemFileName(name), item);
        }

        /// <summary>
        /// Gets the default item
        /// </summary>
        public T DefaultItem()
        {
            return Restore(Path.Combine(_path, DefaultItemName));
        }

        /// <summary>
        /// gets the named item
        /// </summary>
        /// <param name="itemName"></param>
        /// <returns></returns>
        public T Item(string itemName)
        {
            return Restore(ItemFileName(itemName));
        }

        /// <summary>
        /// Saves the incoming item as the default item
        /// </summary>
        /// <param name="item"></param>
        public bool SaveAsDefault(T item)
        {
            return Save(Path.Combine(_path, DefaultItemName), item);
        }

        /// <summary>
        /// Gets the filter identifying that the file item includes
        /// </summary>
        private string AllItemsFilter
        {
            // For any type other than "default", the default file "{type}.default.txt" does not
            // match this pattern, so it never lists as an item.
            get { return String.Format("*.{0}.txt", _itemTypeName); }
        }

        private string ItemFileName(string itemName)
        {
            // Example: item "Errors" of type "Filter" is stored as "Errors.Filter.txt".
            return Path.Combine(_path, String.Format("{0}.{1}.txt", itemName, _itemTypeName));
        }

        /// <summary>
        /// Name of the default item.
        /// </summary>
        private string DefaultItemName
        {
            get { return String.Format("{0}.default.txt", _itemTypeName); }
        }

        /// <summary>
        /// Name of the Most Recently Used item file.
        /// </summary>
        private string MRUItemName
        {
            get { return String.Format("{0}.mru.txt", _itemTypeName); }
        }

        /// <summary>
        /// Takes the text before the first ".{type}", and the match is case-sensitive. Example:
        /// "Errors.Filter.txt" gives "Errors".
        /// </summary>
        private bool ItemNameFromFileName(string fileName, out string itemName)
        {
            itemName = string.Empty;
            var name = Path.GetFileNameWithoutExtension(fileName);
            var index = name.IndexOf("." + _itemTypeName);
            if (index == -1)
                return false;

            itemName = name.Substring(0, index);
            return true;
        }

        /// <summary>
        /// Never throws: a missing or unreadable file yields new T(), which the new() constraint
        /// allows.
        /// </summary>
        private T Restore(string filename)
        {
            if(!File.Exists(filename))
            {
                return new T();
            }
            try
            {
                return JsonConvert.DeserializeObject<T>(File.ReadAllText(filename));
            }
            catch(Exception)
            {
                return new T();
            }
        }

        /// <summary>
        /// Creates the folder first. Any failure is swallowed and reported only as false.
        /// </summary>
        private bool Save(string filename, T item)
        {
            try
            {
                VerifyDirectoryExists(filename);
                var output = JsonConvert.SerializeObject(item, Formatting.Indented);
                File.WriteAllText(filename, output);
                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }

        private void VerifyDirectoryExists(string filename)
        {
            var directory = Path.GetDirectoryName(filename);
            if(!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }
    }
}
