using System.Collections.Generic;
using System.Windows.Forms;

namespace TelsaRio.UI
{
    // This is a helper class for handling the MRU (most recently used) list for 
    // a particular menu item.
    public class MenuItemMRUHandler
    {
        /// <summary>
        /// Tag value that marks the dropdown item the MRU entries take the place of.
        /// </summary>
        private const string constMRUPlaceHolder = "MRUPLACEHOLDER";

        public ToolStripMenuItem TsmiTopLevel { get; set; }
        public ToolStripMenuItem TsmiMRUPlaceHolder { get; set; }
        public System.EventHandler MruItemEventHandler { get; set; }

        // Full constructor if a location where to place the MRU list is included in the menu items already
        public MenuItemMRUHandler( ToolStripMenuItem tsmiTopLevel, System.EventHandler mruItemEventHandler )
        {
            TsmiTopLevel = tsmiTopLevel;

            // Only the first item tagged with the placeholder value is used. If none is found,
            // TsmiMRUPlaceHolder stays null and Update never inserts MRU entries.
            foreach( var item in tsmiTopLevel.DropDownItems )
            {
                // Searches across the sections to find the MRU indicator
                ToolStripMenuItem tsmiTmp = item as ToolStripMenuItem;
                if( tsmiTmp != null && !string.IsNullOrEmpty( tsmiTmp.Tag as string ) && tsmiTmp.Tag as string == constMRUPlaceHolder )
                {
                    TsmiMRUPlaceHolder = tsmiTmp;
                    break;
                }
            }

            MruItemEventHandler = mruItemEventHandler;

            // This must run after the placeholder is set, because the snapshot is rebuilt around
            // it.
            SaveMenuItemsWithEmptyMRUList();
        }

        // constructor where MRU location marker is empty and MenuItems typically displayed at the
        // top/bottom of MRU list in menu are passed as a parameter
        public MenuItemMRUHandler( ToolStripMenuItem tsmiTopLevel, ToolStripMenuItem tsmiMRUPlaceHolder, System.EventHandler mruItemEventHandler )
        {
            TsmiTopLevel = tsmiTopLevel;
            TsmiMRUPlaceHolder = tsmiMRUPlaceHolder;
            MruItemEventHandler = mruItemEventHandler;

            SaveMenuItemsWithEmptyMRUList();
        }

        // keep reference to ToolStrip items since these need to be part of the updated list
        // passed into Update

        private List<ToolStripItem> _items;
        /// <summary>
        /// The snapshot is the template every Update rebuilds from, so items added to the dropdown
        /// afterwards are dropped on the next Update.
        /// </summary>
        private void SaveMenuItemsWithEmptyMRUList()
        {
            _items = new List<ToolStripItem>();
            foreach( ToolStripItem item in TsmiTopLevel.DropDownItems )
            {
                _items.Add( item );
            }

            // clear the dropdown items so we can reconstruct them with existing ToolItems and MRU list
            Update( new List<string>() );
        }

        public void Update( List<string> items )
        {
            TsmiTopLevel.DropDownItems.Clear();

            // With Open, separator, placeholder, separator, Exit and an empty list, the result is
            // Open, separator, Exit, because the second separator would follow the first.
            foreach( ToolStripItem item in _items )
            {
                // look for the spot we should add the MRU list
                if( item == TsmiMRUPlaceHolder )
                {
                    // The placeholder item itself is never shown. It is replaced by one entry per
                    // string, in list order.
                    AddMRUItems( items );
                }
                // Add the items back in
                else
                {
                    AddItem( item );
                }
            }

            // Only one separator is removed here, which is enough because AddItem never lets two
            // separators stand together.
            RemoveTrailingSeparator();
        }

        // we should not have a separator at the bottom of the list
        private void RemoveTrailingSeparator()
        {
            if( TsmiTopLevel.DropDownItems.Count > 0 && TsmiTopLevel.DropDownItems[TsmiTopLevel.DropDownItems.Count - 1] is ToolStripSeparator )
            {
                TsmiTopLevel.DropDownItems.RemoveAt( TsmiTopLevel.DropDownItems.Count - 1 );
            }
        }

        // We should not have two separators in a row
        private void AddItem( ToolStripItem item )
        {
            if( item is ToolStripSeparator && TsmiTopLevel.DropDownItems.Count > 0 && TsmiTopLevel.DropDownItems[TsmiTopLevel.DropDownItems.Count - 1] is ToolStripSeparator )
            {
                return;
            }
            TsmiTopLevel.DropDownItems.Add( item );
        }

        private void AddMRUItems( List<string> mruItems )
        {
            foreach( var item in mruItems )
            {
                // The string becomes the caption, and every entry shares one click handler, so the
                // handler must tell entries apart by the sender.
                ToolStripMenuItem newItem = new ToolStripMenuItem( item, null, MruItemEventHandler );
                TsmiTopLevel.DropDownItems.Add( newItem );
            }
        }
    }
}
