using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Bellavex.LogParser;
using TelsaRio.Properties;
using NLog;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace TelsaRio.UI
{
    /// <summary>
    /// Main application form. It is registered as Program.AppForm in its constructor, so other
    /// classes reach this single instance through that static reference.
    /// </summary>
    public class LogViewerForm : BellavexForm
    {
        #region Methods and Event Handling

        #region ToolStripMenuItem - Bookmark...

        /// <summary>
        /// Enables Next, Previous and Clear All only when a grid form is active, its grid has a
        /// current row, and its log file holds at least one bookmark. Toggle is not handled here;
        /// the toolbar toggle button is governed by its RequiresLogFile tag instead.
        /// </summary>
        public void UpdateBookmarkToolstripItems()
        {
            LogFileGridForm form = ActiveLogFileGridForm;
            // The && chain short-circuits, so GridCtrl and the bookmark list are read only after
            // the null check on the form has passed.
            bool enabled = form != null
                  && form.GridCtrl.DataGridView.CurrentRow != null
                  && form.GridCtrl.LogFile.LogLines.Bookmarks.Count > 0;
            // A chained assignment gives the menu items and the toolbar buttons the same state, so
            // the two surfaces cannot disagree.
            tsmiBookmarkNext.Enabled
                = tsmiBookmarkPrevious.Enabled
                = tsmiBookmarksClearAll.Enabled
                = enabled;
            tsbBookmarkNext.Enabled
                = tsbBookmarkPrevious.Enabled
                = tsbBookmarksClearAll.Enabled
                = enabled;
        }

        /// <summary>
        /// Every bookmark handler follows the same pattern: with no active grid form it does
        /// nothing, and otherwise it delegates to that form's grid control.
        /// </summary>
        private void tsmiBookmarkToggle_Click(object sender, EventArgs e)
        {
            LogFileGridForm form = ActiveLogFileGridForm;
            if (form == null)
            {
                return;
            }
            form.GridCtrl.Toggle();
        }

        private void tsmiBookmarkClearAll_Click(object sender, EventArgs e)
        {
            LogFileGridForm form = ActiveLogFileGridForm;
            if (form == null)
            {
                return;
            }
            form.GridCtrl.Clear();
        }

        private void tsmiBookmarkNext_Click(object sender, EventArgs e)
        {
            LogFileGridForm form = ActiveLogFileGridForm;
            if (form == null)
            {
                return;
            }
            form.GridCtrl.Next();
        }

        private void tsmiBookmarkPrevious_Click(object sender, EventArgs e)
        {
            LogFileGridForm form = ActiveLogFileGridForm;
            if (form == null)
            {
                return;
            }
            form.GridCtrl.Previous();
        }

        /// <summary>
        /// Each toolbar bookmark button forwards to its menu handler, so both surfaces run one code
        /// path and share its null guard.
        /// </summary>
        private void tsbBookmarkToggle_Click(object sender, EventArgs e)
        {
            tsmiBookmarkToggle_Click(sender, e);
        }

        private void tsbBookmarkPrevious_Click(object sender, EventArgs e)
        {
            tsmiBookmarkPrevious_Click(sender, e);
        }

        private void tsbBookmarkNext_Click(object sender, EventArgs e)
        {
            tsmiBookmarkNext_Click(sender, e);
        }

        private void tsbBookmarksClearAll_Click(object sender, EventArgs e)
        {
            tsmiBookmarkClearAll_Click(sender, e);
        }

        #endregion ToolStripMenuItem - Bookmark...

        #region ToolStripMenuItem - File...

        /// <summary>
        /// The as-cast yields null when the drop carries no file list. Each dropped path is opened
        /// with the default parser, and OpenFile reports a path that does not exist in a message
        /// box.
        /// </summary>
        private void LogViewerAppForm_DragDrop(object sender, DragEventArgs e)
        {
            var paths = e.Data.GetData(DataFormats.FileDrop) as string[];

            if (paths != null)
            {
                foreach (string matchingFilePath in paths)
                {
                    OpenFile(matchingFilePath, null);
                }
            }
        }

        /// <summary>
        /// Sets an effect only for file drops, which is what makes the form accept the drop that
        /// then reaches the DragDrop handler.
        /// </summary>
        private void LogViewerAppForm_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.All;
            }
        }

        /// <summary>
        /// Recomputes the enabled state of the File submenu from item tags each time it opens, so
        /// the state reflects the current active file and tab count.
        /// </summary>
        private void tsmiFile_DropDownOpened(object sender, EventArgs e)
        {
            EnableToolStripItemsByTag(tsmiFile.DropDownItems);
        }

        private void tsbFileOpen_Click(object sender, EventArgs e)
        {
            tsmiFileOpen_Click(sender, e);
        }

        private void tsbFilePrint_Click(object sender, EventArgs e)
        {
            tsmiFilePrint_Click(sender, e);
        }

        private void tsbFileDelete_Click(object sender, EventArgs e)
        {
            tsmiDeleteFileContents_Click(sender, e);
        }

        private void File_Click(object sender, EventArgs e)
        {
            EnableToolStripItemsByTag(tsmiFile.DropDownItems);
        }

        private void tsmiFileOpen_Click(object sender, EventArgs e)
        {
            OpenFile();
        }

        private void tsmiFileClose_Click(object sender, EventArgs e)
        {
            CloseActiveFile();
        }

        /// <summary>
        /// SelectedIndex is -1 when no tab exists. The page is removed from the control before it
        /// is disposed, and LogFileClosing runs last so subclasses see the tab already gone.
        /// </summary>
        protected virtual void CloseActiveFile()
        {
            if (bellavexTabControlTop.SelectedIndex != -1)
            {
                var bellavexTabPage = bellavexTabControlTop.TabPages[bellavexTabControlTop.SelectedIndex];
                bellavexTabControlTop.TabPages.Remove(bellavexTabPage);
                // Mono keeps the index of a removed selected page that was not the last, but does not show the page now at it
                bellavexTabControlTop.SelectedTab?.Show();
                bellavexTabPage.Dispose();
                LogFileClosing();
            }
        }

        private void tsmiFileCloseF4_Click(object sender, EventArgs e)
        {
            tsmiFileClose_Click(sender, e);
        }

        private void tsmiFilePrint_Click(object sender, EventArgs e)
        {
            Print();
        }

        private void tsmiFileExport_Click(object sender, EventArgs e)
        {
            Export();
        }

        private void tsmiDeleteFileContents_Click(object sender, EventArgs e)
        {
            DeleteLogFile();
        }

        private void tsmiFileExit_Click(object sender, EventArgs e)
        {
            // Closes through Program.AppForm, which is this instance, so the FormClosing handler
            // still saves the open-file list and preferences.
            Program.AppForm.Close();
        }

        /// <summary>
        /// Base behaviour only posts a status-bar message. Subclasses override it to print; the
        /// same holds for Export and DeleteLogFile below.
        /// </summary>
        protected virtual void Print()
        {
            LogViewerStatusBar.SetMainStatus("Printing is not available in this version. Upgrade today to enable this feature.");
        }

        protected virtual void Export()
        {
            LogViewerStatusBar.SetMainStatus("Exporting is not available in this version. Upgrade today to enable this feature.");
        }

        protected virtual void DeleteLogFile()
        {
            LogViewerStatusBar.SetMainStatus("Deleting a Log files contents is not available in this version. Upgrade today to enable this feature.");
        }

        /// <summary>
        /// The recent-files menu item's string form is used as the path to open.
        /// </summary>
        private void MRUFileItem_Handler(object sender, EventArgs e)
        {
            OpenFile(sender.ToString(), null);
        }

        /// <summary>
        /// Command-line names take precedence. The saved open-file list is used only when there are
        /// no arguments and the preference is on. Saved names are filtered through File.Exists, so
        /// missing ones are skipped silently, while command-line names go to OpenFile, which warns
        /// about missing files. Empty command-line names are skipped. For example, args ["a.log",
        /// ""] open a.log and set filesOpened, so the overview is not shown.
        /// </summary>
        protected virtual void OpenFilesOnAppStart()
        {
            bool filesOpened = false;
            if (_commandLineArgs.Length > 0)
            {
                foreach (string filename in _commandLineArgs)
                {
                    if (!string.IsNullOrEmpty(filename))
                    {
                        OpenFile(filename, null);
                        // The flag records an attempt rather than a success: a name that OpenFile
                        // cannot open still suppresses the overview.
                        filesOpened = true;
                    }
                }
            }
            else if (AppConfig.Instance.AppPreferencesConfig.OpenLastFileOnStartup)
            {
                foreach (string filename in AppConfig.Instance.AppPreferencesConfig.OpenFileList)
                {
                    if (File.Exists(filename))
                    {
                        OpenFile(filename, null);
                        filesOpened = true;
                    }
                }
            }
            // With nothing opened, the overview is displayed by clicking its menu item, which runs
            // the same handler a user click would.
            if (!filesOpened)
            {
                tsmiViewOverview.PerformClick();
            }
        }

        /// <summary>
        /// Public entry that passes each name straight to OpenFile with defaults. Unlike start-up,
        /// it applies no name filtering and has no overview fallback.
        /// </summary>
        public void LoadFiles(string[] args)
        {
            if (args.Length > 0)
            {
                foreach (string filename in args)
                {
                    OpenFile(filename, null);
                }
            }
        }

        /// <summary>
        /// Looks for an existing top tab whose grid form has the same file name, using a
        /// case-insensitive string comparison, and selects that tab. Pages of another type, and
        /// pages whose form is not a grid form, are skipped. If no tab matches, the file is opened
        /// with clearLinesAndFilters set, and the return value tells whether a form was created.
        /// </summary>
        public virtual bool SelectOpenFileTab(string filename, IParserDefinition parserDef = null,
                                              bool showErrorMessageBox = true)
        {
            foreach (var tabPage in bellavexTabControlTop.TabPages)
            {
                var bellavexTabPage = tabPage as BellavexTabPage;
                var form = bellavexTabPage == null ? null : bellavexTabPage.Form as LogFileGridForm;
                // The comparison is on plain strings, so "C:\Logs\App.log" matches
                // "c:\logs\app.log", but a relative path and an absolute path to the same file do
                // not match.
                if (form != null && string.Compare(form.GridCtrl.LogFile.FileName, filename, true) == 0)
                {
                    bellavexTabControlTop.SelectedTab = bellavexTabPage;
                    return true;
                }
            }

            LogFileGridForm newForm = OpenFile(filename, parserDef, showErrorMessageBox, true, true);
            return newForm != null;
        }

        /// <summary>
        /// Returns null when the file does not exist. A null parserDef is replaced by the
        /// configured default parser for that file name. Settings come from DefaultFileSettings,
        /// which returns null in this class, so clearing lines and filters happens only when a
        /// subclass supplies settings.
        /// </summary>
        public LogFileGridForm OpenFile(string filename, IParserDefinition parserDef = null,
            bool showErrorMessageBox = true, bool clearLinesAndFilters = false, bool addToPanel = true)
        {
            LogFileGridForm logFileGridForm = null;
            try
            {
                var fi = new FileInfo(filename);
                if (fi.Exists)
                {
                    parserDef = parserDef ?? AppConfig.Instance.ParserDefinitions.GetDefaultParserDef(filename);
                    FileSettings fileSettings = DefaultFileSettings(filename, parserDef);

                    if (clearLinesAndFilters && fileSettings != null)
                    {
                        fileSettings.ClearLinesAndFilters();
                    }
                    logFileGridForm = OpenFile(filename, parserDef, fileSettings, addToPanel);
                }
                else
                {
                    // Both the warning and the removal from the recent-files list depend on
                    // showErrorMessageBox. A silent call leaves a missing path in the list.
                    if (showErrorMessageBox)
                    {
                        MessageBox.Show("Unable to open file '" + filename + "' because it doesn't exist.",
                                        "TelsaRio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        UpdateMRUFileList(filename, false);
                    }
                }
            }
            finally
            {
                // The inner overload switches to the wait cursor. The finally block restores the
                // default cursor even when opening throws, and because there is no catch, the
                // exception still reaches the caller.
                Cursor.Current = Cursors.Default;
            }
            return logFileGridForm;
        }

        /// <summary>
        /// Hook for subclasses to supply per-file settings. Returning null here means the grid
        /// loads without saved settings and no saved filters are restored from them.
        /// </summary>
        protected virtual FileSettings DefaultFileSettings(string filename, IParserDefinition parserDef)
        {
            return null;
        }

        /// <summary>
        /// Adds or removes the path in the configured list, then rebuilds the recent-files menu
        /// from a copy of the list so the menu matches the configuration.
        /// </summary>
        private void UpdateMRUFileList(string path, bool addItem)
        {
            if (addItem)
            {
                AppConfig.Instance.AppPreferencesConfig.FilesMRUList.AddItem(path, true);
            }
            else
            {
                AppConfig.Instance.AppPreferencesConfig.FilesMRUList.RemoveItem(path);
            }
            MRUFiles.Update(AppConfig.Instance.AppPreferencesConfig.FilesMRUList.CopyList);
        }

        /// <summary>
        /// Sequence: show the wait cursor, build the form, record the file in the recent list, load
        /// the file, add the form to the panel, restore saved filters, notify. The recent list and
        /// the panel are both skipped when addToPanel is false, so a file opened off-panel never
        /// appears in the recent menu.
        /// </summary>
        protected virtual LogFileGridForm OpenFile(string filename, IParserDefinition parserDef,
            FileSettings fileSettings, bool addToPanel)
        {
            Cursor.Current = Cursors.WaitCursor;
            var form = new LogFileGridForm(Program.AppForm, filename, parserDef, fileSettings);

            if (addToPanel)
            {
                UpdateMRUFileList(filename, true);
            }

            // Loads the file into the grid before the form is added to the panel, so the tab shows
            // content once it appears.
            form.GridCtrl.LoadFile(filename, fileSettings, -1);

            if (addToPanel)
            {
                _logViewerFormPanel.AddLogFile(form);
            }
            // Runs after LoadFile, on the log file the grid now holds, so the restored filters
            // apply to the loaded lines.
            ProcessFilterAction.RestoreFilterFromSavedSettings(form.GridCtrl.LogFile, fileSettings);
            Program.AppForm.NotifyFileOpened();
            return form;
        }

        /// <summary>
        /// Shows a multi-select open dialog that starts in the last directory used. Any exception
        /// from the dialog or from opening is caught and shown in a message box instead of
        /// propagating.
        /// </summary>
        private void OpenFile()
        {
            try
            {
                string filename = "";
                var dlg = new OpenFileDialog();
                dlg.Multiselect = true;
                dlg.Filter = "All files (*.*)|*.*|Log files (*.log)|*.log|Text files (*.txt)|*.txt";
                if (!string.IsNullOrEmpty(AppConfig.Instance.AppPreferencesConfig.LastOpenDir))
                {
                    dlg.InitialDirectory = AppConfig.Instance.AppPreferencesConfig.LastOpenDir;
                }

                if (dlg.ShowDialog(Program.AppForm) == DialogResult.OK)
                {
                    foreach (string matchingFilePath in dlg.FileNames)
                    {
                        OpenFile(matchingFilePath, null);
                        // After the loop, filename holds the last selected path. Only that path's
                        // directory is remembered: selecting D:\x\a.log and D:\x\b.log stores
                        // D:\x.
                        filename = matchingFilePath;
                    }
                    if (!string.IsNullOrEmpty(filename))
                    {
                        var fi = new FileInfo(filename);
                        // The configuration is written only when the directory actually changes,
                        // which avoids a disk write on every open.
                        if (fi.DirectoryName != AppConfig.Instance.AppPreferencesConfig.LastOpenDir)
                        {
                            AppConfig.Instance.AppPreferencesConfig.LastOpenDir = fi.DirectoryName;
                            AppConfig.Instance.XmlWrite();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Open file dialog caused the following error: " + e.Message, "TelsaRio",
                                MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        #endregion ToolStripMenuItem - File...

        #region ToolStripMenuItem - Filter...

        /// <summary>
        /// Rebuilds the recent-filters menu from a copy of the configured list. Public so filter
        /// code can refresh it after the list changes.
        /// </summary>
        public void UpdateMenuFiltersMRU()
        {
            MRUFilters.Update(AppConfig.Instance.AppPreferencesConfig.FiltersMRUList.CopyList);
        }

        /// <summary>
        /// Undo and Redo are enabled only when their counts are above zero, and Clear only while
        /// filters are applied. The menu item and the toolbar button of each pair get the same
        /// state.
        /// </summary>
        public void EnableFilterButtons()
        {
            LogFileGridForm form = ActiveLogFileGridForm;
            bool disable = form == null || (form.GridCtrl == null && form.LogFile == null);

            using (new WaitCursor())
            {
                // When disable is true, the && short-circuits and the filter properties of the
                // grid are never read.
                tsmiFilterUndo.Enabled = tsbFilterUndo.Enabled = !disable && form.GridCtrl.LogFile.Filters.UndoFilterCount > 0;
                tsmiFilterRedo.Enabled = tsbFilterRedo.Enabled = !disable && form.GridCtrl.LogFile.Filters.RedoFilterCount > 0;
                tsmiFilterClearAll.Enabled = tsbFilterClear.Enabled = !disable && form.GridCtrl.LogFile.Filters.FiltersApplied;
            }
        }

        /// <summary>
        /// Passes the clicked recent-filter item's text to the filter processor, which applies that
        /// filter again.
        /// </summary>
        private void MRUFilterItem_Handler(object sender, EventArgs e)
        {
            ProcessFilterAction.Recent(sender.ToString());
        }

        /// <summary>
        /// The filter commands delegate to ProcessFilterAction, which the constructor builds around
        /// the advanced filter control. The toolbar handlers below forward to these menu handlers.
        /// </summary>
        private void tsmiFilterClearAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ProcessFilterAction.Clear();
        }

        private void tsmiFilter_Click(object sender, EventArgs e)
        {
            ProcessFilterAction.FilterButton();
        }

        private void tsmiFilterManage_Click(object sender, EventArgs e)
        {
            ProcessFilterAction.Manage();
        }

        private void tsmiFilterRecent_click(object sender, EventArgs e)
        {
            ProcessFilterAction.Recent(sender.ToString());
        }

        private void tsmiFilterRedo_Click(object sender, EventArgs e)
        {
            ProcessFilterAction.Redo();
        }

        private void tsmiFilterUndo_Click(object sender, EventArgs e)
        {
            ProcessFilterAction.Undo();
        }

        private void tsbFilter_Click(object sender, EventArgs e)
        {
            tsmiFilter_Click(sender, e);
        }

        private void tsbFilterClear_Click(object sender, EventArgs e)
        {
            tsmiFilterClearAllToolStripMenuItem_Click(sender, e);
        }

        private void tsbFilterRedo_Click(object sender, EventArgs e)
        {
            tsmiFilterRedo_Click(sender, e);
        }

        private void tsbFilterUndo_Click(object sender, EventArgs e)
        {
            tsmiFilterUndo_Click(sender, e);
        }

        #endregion ToolStripMenuItem - Filter...

        #region ToolStripMenuItem - Font...

        /// <summary>
        /// Recomputes the enabled state of the Font submenu items from their tags each time it
        /// opens.
        /// </summary>
        private void tsmiFont_DropDownOpened(object sender, EventArgs e)
        {
            EnableToolStripItemsByTag(tsmiFont.DropDownItems);
        }

        /// <summary>
        /// The toolbar buttons and the menu items call the same virtual Font methods, so an
        /// override changes both surfaces at once.
        /// </summary>
        private void tsbFontZoomIn_Click(object sender, EventArgs e)
        {
            FontZoomIn();
        }

        private void tsmiFontZoomIn_Click(object sender, EventArgs e)
        {
            FontZoomIn();
        }

        private void tsbFontSelect_Click(object sender, EventArgs e)
        {
            FontSelect();
        }

        private void tsmiFontSelect_Click(object sender, EventArgs e)
        {
            FontSelect();
        }

        private void tsbFontRestore_Click(object sender, EventArgs e)
        {
            FontRestore();
        }

        private void tsmiFontRestore_Click(object sender, EventArgs e)
        {
            FontRestore();
        }

        private void tsbFontZoomOut_Click(object sender, EventArgs e)
        {
            FontZoomOut();
        }

        private void tsmiFontZoomOut_Click(object sender, EventArgs e)
        {
            FontZoomOut();
        }

        /// <summary>
        /// Base versions of the four Font commands only post a status-bar message. Subclasses
        /// override them to change the grid font.
        /// </summary>
        public virtual void FontSelect()
        {
            LogViewerStatusBar.SetMainStatus("Changing the Font is not available in this version. Upgrade today to enable this feature.");
        }

        public virtual void FontRestore()
        {
            LogViewerStatusBar.SetMainStatus("Zooming is not available in this version. Upgrade today to enable this feature.");
        }

        public virtual void FontZoomIn()
        {
            LogViewerStatusBar.SetMainStatus("Zooming is not available in this version. Upgrade today to enable this feature.");
        }

        public virtual void FontZoomOut()
        {
            LogViewerStatusBar.SetMainStatus("Zooming is not available in this version. Upgrade today to enable this feature.");
        }

        #endregion ToolStripMenuItem - Font...

        #region ToolStripMenuItem - Help...

        /// <summary>
        /// Opens the help page in the system's default handler through the shell. The other help
        /// menu items below work the same way with other pages.
        /// </summary>
        private void tsmiViewHelp_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/index.php/help");
        }

        private void tsbHelp_Click(object sender, EventArgs e)
        {
            tsmiViewHelp_Click(sender, e);
        }

        private void tsmiWhereToBegin_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/index.php/help/wheretobegin");
        }

        private void tsmiLogABug_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/index.php/logabug");
        }

        private void tsmiRequestANewFeature_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/index.php/requestafeature");
        }

        private void tsmiViewTheLatestNews_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/index.php/news");
        }

        private void tsmiVisitUsOnTheWeb_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/index.php/download");
        }

        #endregion ToolStripMenuItem - Help...

        #region ToolStripMenuItem - Highlights...

        /// <summary>
        /// Shows the About dialog modally, owned by the main form.
        /// </summary>
        private void tsmiHelpAbout_Click(object sender, EventArgs e)
        {
            var aboutForm = new AboutForm();
            aboutForm.ShowDialog(Program.AppForm);
        }

        /// <summary>
        /// Opens the highlights dialog for the active file's log and refreshes the grid only when
        /// the user confirms with OK. Without an active file it does nothing.
        /// </summary>
        public void DisplayHighlightForm()
        {
            LogFileGridForm form = ActiveLogFileGridForm;
            if (form == null)
            {
                return;
            }
            var highlightsForm = new HighlightsForm(form.GridCtrl.LogFile);
            if (highlightsForm.ShowDialog(Program.AppForm) == DialogResult.OK)
            {
                form.Refresh();
            }
        }

        private void tsmiHighlightsEdit_Click(object sender, EventArgs e)
        {
            DisplayHighlightForm();
        }

        private void tsbHighlights_Click(object sender, EventArgs e)
        {
            DisplayHighlightForm();
        }

        /// <summary>
        /// Clears the application-wide active highlight set and persists it, even when no file is
        /// open. Only the active grid is refreshed, so other open grids repaint with the cleared
        /// set later.
        /// </summary>
        private void tsmiHighlightsClearAll_Click(object sender, EventArgs e)
        {
            AppConfig.Instance.AppPreferencesConfig.HighlightSetActive.ClearAll();
            AppConfig.Instance.XmlWrite();

            LogFileGridForm form = ActiveLogFileGridForm;
            if (form == null)
            {
                return;
            }
            form.Refresh();
        }

        private void tsbHighlightsClear_Click(object sender, EventArgs e)
        {
            tsmiHighlightsClearAll_Click(sender, e);
        }

        private void MRUHighlightItem_Handler(object sender, EventArgs e)
        {
            MRUHighlightItem(sender.ToString());
        }

        /// <summary>
        /// Base handler for a recent-highlight menu item only posts a status-bar message.
        /// Subclasses override it to apply the highlight named by the item's text.
        /// </summary>
        protected virtual void MRUHighlightItem(String sender)
        {
            LogViewerStatusBar.SetMainStatus("Highlighting an item is not available in this version. Upgrade today to enable this feature.");
        }

        private void tsmiHighlightManage_Click(object sender, EventArgs e)
        {
            ManageHighlights();
        }

        protected virtual void ManageHighlights()
        {
            LogViewerStatusBar.SetMainStatus("Managing Highlights is not available in this version. Upgrade today to enable this feature.");
        }

        private void tsmiHighlights_DropDownOpened(object sender, EventArgs e)
        {
            EnableToolStripItemsByTag(tsmiHighlights.DropDownItems);
        }

        /// <summary>
        /// Reads the timestamp of the current row in the active grid. When that row has no date,
        /// nothing happens. Otherwise every open grid form, the active one included, is asked to
        /// scroll to that time.
        /// </summary>
        private void tsmiMultiFileSyncViews_Click(object sender, EventArgs e)
        {
            LogFileGridForm form = ActiveLogFileGridForm;
            if (form == null)
            {
                return;
            }

            DateTime? dateTime = form.GridCtrl.GetDateValueForCurrentRow();
            if (dateTime != null)
            {
                Program.AppForm.LoopOverEveryGridForm(delegate(LogFileGridForm gridForm)
                {
                    // Guards against a null entry passed by the panel's iteration.
                    if (gridForm == null)
                    {
                        return;
                    }
                    gridForm.SyncViewToDate(dateTime);
                });
            }
        }

        private void tsbMultifileSync_Click(object sender, EventArgs e)
        {
            tsmiMultiFileSyncViews_Click(sender, e);
        }

        private void tsmiMultiFileMerge_Click(object sender, EventArgs e)
        {
            Merge();
        }

        private void tsbMultiFileMerge_Click(object sender, EventArgs e)
        {
            tsmiMultiFileMerge_Click(sender, e);
        }

        private void tsmiMultiFileSplit_Click(object sender, EventArgs e)
        {
            Split();
        }

        private void tsbMultiFileSplit_Click(object sender, EventArgs e)
        {
            tsmiMultiFileSplit_Click(sender, e);
        }

        protected virtual void Merge()
        {
            LogViewerStatusBar.SetMainStatus("Merging is not available in this version. Upgrade today to enable this feature.");
        }

        protected virtual void Split()
        {
            LogViewerStatusBar.SetMainStatus("Splitting is not available in this version. Upgrade today to enable this feature.");
        }

        #endregion ToolStripMenuItem - Highlights...

        #region ToolStripMenuItem - View...

        /// <summary>
        /// Pairs each severity type with its toolbar button through a collection initializer of 15
        /// entries. It must run after InitializeComponent, because before that the button fields
        /// are still null.
        /// </summary>
        private SeverityButtonStateManager CreateSeverityButtonStateManager()
        {
            return new SeverityButtonStateManager()
                   {
                        {SeverityFilter.SeverityTypes.Fatal, tsbLevelFatal},
                        {SeverityFilter.SeverityTypes.Fatal2, tsbLevelFatal2},
                        {SeverityFilter.SeverityTypes.Error, tsbLevelError},
                        {SeverityFilter.SeverityTypes.Error2, tsbLevelError2},
                        {SeverityFilter.SeverityTypes.Warning, tsbLevelWarning},
                        {SeverityFilter.SeverityTypes.Warning2, tsbLevelWarning2},
                        {SeverityFilter.SeverityTypes.Info, tsbLevelInfo},
                        {SeverityFilter.SeverityTypes.Info2, tsbLevelInfo2},
                        {SeverityFilter.SeverityTypes.Debug, tsbLevelDebug},
                        {SeverityFilter.SeverityTypes.Debug2, tsbLevelDebug2},
                        {SeverityFilter.SeverityTypes.Trace, tsbLevelTrace},
                        {SeverityFilter.SeverityTypes.Trace2, tsbLevelTrace2},
                        {SeverityFilter.SeverityTypes.Unknown, tsbLevelUnknown},
                        {SeverityFilter.SeverityTypes.Unknown2, tsbLevelUnknown2},
                        {SeverityFilter.SeverityTypes.Blank, tsbLevelBlank},
                   };
        }

        /// <summary>
        /// Each severity handler passes its own button and type to the filter processor. The
        /// buttons use CheckOnClick, so Checked already shows the new state when the handler runs.
        /// </summary>
        private void tsbLevelBlank_Click(object sender, EventArgs e)
        {
            ProcessFilterAction.SeverityButtonClick(tsbLevelBlank, SeverityFilter.SeverityTypes.Blank);
        }

        private void tsbLevelDebug_Click(object sender, EventArgs e)
        {
            ProcessFilterAction.SeverityButtonClick(tsbLevelDebug, SeverityFilter.SeverityTypes.Debug);
        }

        private void tsbDebug2_Click(object sender, EventArgs e)
        {
            ProcessFilterAction.SeverityButtonClick(tsbLevelDebug2, SeverityFilter.SeverityTypes.Debug2);
        }

        private void tsbLevelError_Click(object sender, EventArgs e)
        {
            ProcessFilterAction.SeverityButtonClick(tsbLevelError, SeverityFilter.SeverityTypes.Error);
        }

        private void tsbLevelError2_Click(object sender, EventArgs e)
        {
            ProcessFilterAction.SeverityButtonClick(tsbLevelError2, SeverityFilter.SeverityTypes.Error2);
        }

        private void tsbLevelFatal_Click(object sender, EventArgs e)
        {
            ProcessFilterAction.SeverityButtonClick(tsbLevelFatal, SeverityFilter.SeverityTypes.Fatal);
        }

        private void tsbLevelFatal2_Click(object sender, EventArgs e)
        {
            ProcessFilterAction.SeverityButtonClick(tsbLevelFatal2, SeverityFilter.SeverityTypes.Fatal2);
        }

        private void tsbLevelInfo_Click(object sender, EventArgs e)
        {
            ProcessFilterAction.SeverityButtonClick(tsbLevelInfo, SeverityFilter.SeverityTypes.Info);
        }

        private void tsbLevelInfo2_Click(object sender, EventArgs e)
        {
            ProcessFilterAction.SeverityButtonClick(tsbLevelInfo2, SeverityFilter.SeverityTypes.Info2);
        }

        private void tsbLevelWarning_Click(object sender, EventArgs e)
        {
            ProcessFilterAction.SeverityButtonClick(tsbLevelWarning, SeverityFilter.SeverityTypes.Warning);
        }

        private void tsbLevelWarning2_Click(object sender, EventArgs e)
        {
            ProcessFilterAction.SeverityButtonClick(tsbLevelWarning2, SeverityFilter.SeverityTypes.Warning2);
        }

        /// <summary>
        /// Despite the Verbose name, this handler and the one below drive the Trace buttons and the
        /// Trace severity types.
        /// </summary>
        private void tsbLevelVerbose_Click(object sender, EventArgs e)
        {
            ProcessFilterAction.SeverityButtonClick(tsbLevelTrace, SeverityFilter.SeverityTypes.Trace);
        }

        private void tsbLevelVerbose2_Click(object sender, EventArgs e)
        {
            ProcessFilterAction.SeverityButtonClick(tsbLevelTrace2, SeverityFilter.SeverityTypes.Trace2);
        }

        private void tsbLevelUnknown_Click(object sender, EventArgs e)
        {
            ProcessFilterAction.SeverityButtonClick(tsbLevelUnknown, SeverityFilter.SeverityTypes.Unknown);
        }

        private void tsbLevelUnknown2_Click(object sender, EventArgs e)
        {
            ProcessFilterAction.SeverityButtonClick(tsbLevelUnknown2, SeverityFilter.SeverityTypes.Unknown2);
        }

        /// <summary>
        /// The menu item toggles its own check mark and hides or shows the toolbar to match. The
        /// choice is not stored in preferences.
        /// </summary>
        private void tsmiViewToolbar_Click(object sender, EventArgs e)
        {
            var itm = sender as ToolStripMenuItem;
            if (itm == null)
            {
                return;
            }
            if (itm.Checked)
            {
                itm.Checked = false;
                toolStripMain.Hide();
            }
            else
            {
                itm.Checked = true;
                toolStripMain.Show();
            }
        }

        /// <summary>
        /// Same toggle pattern as the toolbar item, applied to the status strip.
        /// </summary>
        private void tsmiViewStatusBar_Click(object sender, EventArgs e)
        {
            var itm = sender as ToolStripMenuItem;
            if (itm == null)
            {
                return;
            }
            if (itm.Checked)
            {
                itm.Checked = false;
                statusStrip.Hide();
            }
            else
            {
                itm.Checked = true;
                statusStrip.Show();
            }
        }

        /// <summary>
        /// Flips the check mark and stores it as the grid tooltip preference, then tells every grid
        /// form. The value is written to disk only at closing, by the FormClosing handler.
        /// </summary>
        private void tsmiViewGridTooltipProperties_Click(object sender, EventArgs e)
        {
            var itm = sender as ToolStripMenuItem;
            if (itm == null)
            {
                return;
            }
            itm.Checked = !itm.Checked;

            AppConfig.Instance.AppPreferencesConfig.DisplayGridToolstripPopups = itm.Checked;
            NotifyAppPreferencesChanged();
        }

        /// <summary>
        /// Fetches the line-properties window from the feature forms manager by key and shows it.
        /// </summary>
        private void tsmiViewLineProperties_Click(object sender, EventArgs e)
        {
            FeatureFormsManager[LogViewerFeatureFormsManager.LineProperties].Show();
        }

        /// <summary>
        /// With a file open, the active form shows its own parser dialog. Otherwise a standalone
        /// parsers dialog opens modally with its default arguments.
        /// </summary>
        private void tsmiViewParsers_Click(object sender, EventArgs e)
        {
            LogFileGridForm form = ActiveLogFileGridForm;
            if (form != null)
            {
                form.DisplayParserForm();
            }
            else
            {
                var parsers = new ParsersForm(false, "");
                parsers.ShowDialog(Program.AppForm);
            }
        }

        private void tsmiViewUseBlankParser_Click(object sender, EventArgs e)
        {
            UseBlankParser();
        }

        /// <summary>
        /// On OK, applies the always-on-top preference to the main form and notifies all grids of
        /// the changed preferences.
        /// </summary>
        private void tsmiViewPreferences_Click(object sender, EventArgs e)
        {
            var prefForm = new AppPreferencessForm();
            if (DialogResult.OK == prefForm.ShowDialog(Program.AppForm))
            {
                Program.AppForm.TopMost = AppConfig.Instance.AppPreferencesConfig.AlwaysOnTop;
                Program.AppForm.NotifyAppPreferencesChanged();
            }
        }

        private void tsmiViewOverview_Click(object sender, EventArgs e)
        {
            _logViewerFormPanel.DisplayOverviewForm();
        }

        private void tsmiViewChart_Click(object sender, EventArgs e)
        {
            FeatureFormsManager[LogViewerFeatureFormsManager.Chart].Show();
        }

        /// <summary>
        /// This feature lookup is checked for null. When no folder watcher form exists, a message
        /// is posted, and only in the basic version.
        /// </summary>
        private void tsmiViewFolderWatcher_Click(object sender, EventArgs e)
        {
            var form = FeatureFormsManager[LogViewerFeatureFormsManager.FolderWatcher];
            if (form != null)
            {
                form.Show();
            }
            else
            {
                if (Program.AppForm.IsBasicVersion)
                    LogViewerStatusBar.SetMainStatus("Folder Watcher is not available in this version. Upgrade today to enable this feature.");
            }
        }

        private void tsmiViewFind_Click(object sender, EventArgs e)
        {
            FeatureFormsManager[LogViewerFeatureFormsManager.Find].Show();
        }

        /// <summary>
        /// FindNext(true) searches forward; the handler below passes false to search backward.
        /// </summary>
        private void tsmiViewFindNext_Click(object sender, EventArgs e)
        {
            FeatureFormsManager.FindFormUserControl.FindNext(true);
        }

        private void tsmiViewFindPrevious_Click(object sender, EventArgs e)
        {
            FeatureFormsManager.FindFormUserControl.FindNext(false);
        }

        private void tsmiViewFindResults_Click(object sender, EventArgs e)
        {
            FeatureFormsManager[LogViewerFeatureFormsManager.FindResults].Show();
        }

        private void tsmiViewGoToLine_Click(object sender, EventArgs e)
        {
            GoToLine();
        }

        private void tsmiViewRefresh_Click(object sender, EventArgs e)
        {
            LogFileGridForm form = ActiveLogFileGridForm;
            if (form == null)
            {
                return;
            }
            // Refreshes the active grid's view, passing false to RefreshView.
            form.GridCtrl.RefreshView(false);
        }

        private void tsmiViewSelection_Click(object sender, EventArgs e)
        {
            LogFileGridForm form = ActiveLogFileGridForm;
            if (form == null)
            {
                return;
            }
            // Scrolls so that the first selected row becomes the top visible row. With no
            // selection nothing changes.
            if (form.GridCtrl.Selection.SelectedRows.Count > 0)
            {
                form.GridCtrl.DataGridView.FirstDisplayedScrollingRowIndex = form.GridCtrl.Selection.SelectedRows[0].Index;
            }
        }

        /// <summary>
        /// The Tail item is visible only while monitoring is on, so clicking it turns monitoring
        /// off. The TailDisabled item below is visible only while monitoring is off, so clicking it
        /// turns monitoring on. The autoscroll pairs follow the same scheme.
        /// </summary>
        private void tsmiViewTail_Click(object sender, EventArgs e)
        {
            DisableTail();
        }

        private void tsmiViewTailDisabled_Click(object sender, EventArgs e)
        {
            EnableTail();
        }

        private void tsmiViewTailAutoscrollEnabled_Click(object sender, EventArgs e)
        {
            DisableAutoScroll();
        }

        private void tsmiViewTailAutoscrollDisabled_Click(object sender, EventArgs e)
        {
            EnableAutoScroll();
        }

        private void tsbTailAutoScroll_Click(object sender, EventArgs e)
        {
            DisableAutoScroll();
        }

        private void tsbTailAutoscrollDisabled_Click(object sender, EventArgs e)
        {
            EnableAutoScroll();
        }

        /// <summary>
        /// Stores the autoscroll preference, persists it at once, and updates which tail and
        /// autoscroll items are shown.
        /// </summary>
        protected void DisableAutoScroll()
        {
            AppConfig.Instance.AppPreferencesConfig.MoveToLastLineEnabled = false;
            AppConfig.Instance.XmlWrite();
            EnableTailToolStripItems();
        }

        protected void EnableAutoScroll()
        {
            AppConfig.Instance.AppPreferencesConfig.MoveToLastLineEnabled = true;
            AppConfig.Instance.XmlWrite();
            EnableTailToolStripItems();
        }

        /// <summary>
        /// Keeps exactly one item of each on/off pair visible on each surface. Tail toggles need an
        /// active file, and autoscroll toggles also need monitoring on. For example, with
        /// monitoring off, autoscroll on and a file open, TailDisabled is visible and enabled,
        /// while Autoscroll is visible but disabled.
        /// </summary>
        private void EnableTailToolStripItems()
        {
            LogFileGridForm form = ActiveLogFileGridForm;
            bool fileMonitoringEnabled = AppConfig.Instance.AppPreferencesConfig.FileMonitoringEnabled;
            bool moveToLastLineEnabled = AppConfig.Instance.AppPreferencesConfig.MoveToLastLineEnabled;

            tsmiViewTail.Visible
                                = tsbTail.Visible
                                    = fileMonitoringEnabled;

            tsmiViewTailDisabled.Visible
                                = tsbTailDisabled.Visible
                                    = !fileMonitoringEnabled;

            tsmiViewTailAutoscroll.Visible
                                = tsbTailAutoScroll.Visible
                                    = moveToLastLineEnabled;

            tsmiViewTailAutoscrollDisabled.Visible
                                = tsbTailAutoscrollDisabled.Visible
                                    = !moveToLastLineEnabled;

            tsmiViewTail.Enabled
                = tsbTail.Enabled
                    = tsmiViewTailDisabled.Enabled
                        = tsbTailDisabled.Enabled
                            = form != null;

            tsmiViewTailAutoscroll.Enabled
                        = tsbTailAutoScroll.Enabled
                        = tsmiViewTailAutoscrollDisabled.Enabled
                            = tsbTailAutoscrollDisabled.Enabled
                                = fileMonitoringEnabled && form != null;
            // Refreshes the status strip so it reflects the changed tail and autoscroll settings.
            LogViewerStatusBar.Update(statusStrip);

        }

        private void tsbTail_Click(object sender, EventArgs e)
        {
            DisableTail();
        }

        private void tsbTailDisabled_Click(object sender, EventArgs e)
        {
            EnableTail();
        }

        /// <summary>
        /// Opens the go-to-line dialog for the active grid form. It is shown modally without an
        /// explicit owner.
        /// </summary>
        protected void GoToLine()
        {
            LogFileGridForm form = ActiveLogFileGridForm;
            if (form == null)
            {
                return;
            }
            var dlg = new GoToLineForm(form);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Replaces the active file's parser with a new definition named "&lt;Blank&gt;" and flags
        /// the file's chart control that the parser changed.
        /// </summary>
        protected virtual void UseBlankParser()
        {
            LogFileGridForm form = ActiveLogFileGridForm;
            if (form == null)
            {
                return;
            }
            form.GridCtrl.ApplyLogFileChange(new ParserDefinition() { ParserName = "<Blank>" });
            form.LogChartControl.ParserChanged = true;
        }

        private void tsbViewParsers_Click(object sender, EventArgs e)
        {
            tsmiViewParsers_Click(sender, e);
        }

        private void tsbViewUseBlankParser_Click(object sender, EventArgs e)
        {
            tsmiViewUseBlankParser_Click(sender, e);
        }

        private void tsbViewChart_Click(object sender, EventArgs e)
        {
            tsmiViewChart_Click(sender, e);
        }

        private void tsbViewLineProperties_Click(object sender, EventArgs e)
        {
            tsmiViewLineProperties_Click(sender, e);
        }

        private void tsbViewFind_Click(object sender, EventArgs e)
        {
            tsmiViewFind_Click(sender, e);
        }

        private void tsbViewFolderWatcher_Click(object sender, EventArgs e)
        {
            tsmiViewFolderWatcher_Click(sender, e);
        }

        private void tsbViewGoToLine_Click(object sender, EventArgs e)
        {
            tsmiViewGoToLine_Click(sender, e);
        }

        /// <summary>
        /// Turns monitoring off, persists the change, and updates the tail items. The WaitCursor
        /// scope restores the cursor when it is disposed.
        /// </summary>
        protected void DisableTail()
        {
            using (new WaitCursor())
            {
                _logger.Trace("Tail click");
                AppConfig.Instance.AppPreferencesConfig.FileMonitoringEnabled = false;
                AppConfig.Instance.XmlWrite();
                EnableTailToolStripItems();
            }
        }

        /// <summary>
        /// Counterpart of DisableTail that turns monitoring on, with the same persist-then-refresh
        /// order.
        /// </summary>
        protected void EnableTail()
        {
            using (new WaitCursor())
            {
                _logger.Trace("TailDisabled click");
                AppConfig.Instance.AppPreferencesConfig.FileMonitoringEnabled = true;
                AppConfig.Instance.XmlWrite();
                EnableTailToolStripItems();
            }
        }

        private void tsmiView_DropDownOpened(object sender, EventArgs e)
        {
            EnableToolStripItemsByTag(tsmiView.DropDownItems);
        }

        #endregion ToolStripMenuItem - View...

        #region ToolStripMenuItem - Window...

        private void tsmiWindowCloseAll_Click(object sender, EventArgs e)
        {
            CloseAll(sender, e);
        }

        private void tsmiWindowCloseAllButThis_Click(object sender, EventArgs e)
        {
            CloseAllButThisOne(sender, e);
        }

        /// <summary>
        /// Copies the pages into a list first, because the collection is empty after Clear and
        /// could not be enumerated to dispose them. The loop expects every top page to be the
        /// custom tab page type. After disposal it forces a collection and notifies the app form
        /// through LogFileClosing.
        /// </summary>
        protected virtual void CloseAll(object sender, EventArgs e)
        {
            var pages = new List<BellavexTabPage>();
            foreach (BellavexTabPage page in bellavexTabControlTop.TabPages)
            {
                pages.Add(page);
            }
            bellavexTabControlTop.TabPages.Clear();
            foreach (BellavexTabPage page in pages)
            {
                page.Dispose();
            }
            GC.Collect();
            Program.AppForm.LogFileClosing();
        }

        /// <summary>
        /// Does nothing when no tab is selected. The other pages are gathered first and removed
        /// afterwards, because the collection cannot change while it is being enumerated. The
        /// controls are then refreshed to match the single remaining tab.
        /// </summary>
        protected virtual void CloseAllButThisOne(object sender, EventArgs e)
        {
            TabPage selectedTab = bellavexTabControlTop.SelectedTab;
            if (selectedTab == null)
            {
                return;
            }
            var pagesToClose = new List<TabPage>();
            foreach (BellavexTabPage page in bellavexTabControlTop.TabPages)
            {
                if (page != selectedTab)
                {
                    pagesToClose.Add(page);
                }
            }
            foreach (TabPage page in pagesToClose)
            {
                bellavexTabControlTop.TabPages.Remove(page);
                page.Dispose();
            }
            UpdateControls();
            Program.AppForm.LogFileClosing();
        }

        #endregion ToolStripMenuItem - Window...

        #region Properties

        /// <summary>
        /// Assigned in the constructor. All filter commands and severity buttons go through this
        /// processor.
        /// </summary>
        public IFilterActionProcessor ProcessFilterAction { get; set; }

        /// <summary>
        /// Delegates to the panel, so it cannot be used before CreateLogViewerFormPanel has run.
        /// </summary>
        public LogViewerFeatureFormsManager FeatureFormsManager
        {
            get
            {
                return _logViewerFormPanel.FeatureFormsManager;
            }
        }

        public ILogViewerFormPanel LogViewerFormPanel
        {
            get
            {
                return _logViewerFormPanel;
            }
        }

        /// <summary>
        /// The three recent-item menu handlers are created in the Load handler and stay null until
        /// then.
        /// </summary>
        protected MenuItemMRUHandler MRUFiles { get; set; }

        protected MenuItemMRUHandler MRUFilters { get; set; }

        protected MenuItemMRUHandler MRUHighlights { get; set; }

        /// <summary>
        /// Exposes the designer's component container to subclasses, so they can register
        /// components that are disposed with the form.
        /// </summary>
        protected System.ComponentModel.IContainer Components
        {
            get
            {
                return components;
            }
        }

        /// <summary>
        /// Built in the constructor, then used by UpdateControls to enable or disable the severity
        /// buttons together.
        /// </summary>
        private SeverityButtonStateManager SeverityButtonStateManager { get; set; }

        #endregion Properties

        #region Fields

        /// <summary>
        /// One static logger per class, obtained through NLog.
        /// </summary>
        protected static NLog.Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Command-line file names saved by the constructor. OpenFilesOnAppStart reads them later.
        /// </summary>
        protected string[] _commandLineArgs;
        protected ILogViewerFormPanel _logViewerFormPanel;
        /// <summary>
        /// Started in the finally block of the Load handler, so it runs even when start-up loading
        /// fails.
        /// </summary>
        private LogViewerTimer _appTimer = new LogViewerTimer();

        private ToolStripSeparator toolStripSeparator15;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem tsmiUpgrade;
        private ToolStripButton tsbFilePrint;
        private ToolStripMenuItem tsmiTrainingVideos;
        private ToolStripMenuItem tsmiHighlightsClearAll;
        private ToolStripButton tsbMultifileSync;
        private ToolStripMenuItem tsmiWindowCloseAllButThis;
        private ToolStripButton tsbTailAutoscrollDisabled;
        private ToolStripButton tsbTailAutoScroll;
        private ToolStripButton tsbFontRestore;
        private ToolStripButton tsbDeleteFileContents;
        private ToolStripButton tsbMultiFileSplit;
        private ToolStripButton tsbMultiFileMerge;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripButton tsbFontZoomOut;
        private ToolStripButton tsbFontZoomIn;
        private ToolStripButton tsbFontSelect;
        protected ToolStrip toolStripMain;
        protected MenuStrip menuStrip;
        private ToolStripMenuItem tsmiFile;
        private ToolStripMenuItem tsmiWindow;
        private ToolStripMenuItem tsmiFileOpen;
        private ToolStripMenuItem tsmiView;
        private ToolStripMenuItem tsmiFileClose;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem tsmiFileExit;
        private ToolStripMenuItem tsmiViewStatusBar;
        private ToolStripMenuItem tsmiViewToolbar;
        private ToolStripMenuItem tsmiWindowCloseAll;
        private ToolStripMenuItem tsmiHelp;
        private ToolStripMenuItem tsmiHelpAbout;
        private ToolStripMenuItem tsmiViewGridTooltipProperties;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem tsmiViewPreferences;
        private ToolStripMenuItem tsmiFileRecentFiles;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton tsbFileOpen;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ToolStripStatusLabel toolStripStatusLabel3;
        private ToolStripStatusLabel toolStripStatusLabel4;
        private ToolStripStatusLabel toolStripStatusLabel5;
        protected StatusStrip statusStrip;
        private ToolStripButton tsbHighlightsEdit;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton tsbHighlightsClearAll;
        private ToolStripButton tsbViewParsers;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem tsmiViewParsers;
        private ToolStripMenuItem tsmiLogABug;
        private ToolStripMenuItem tsmiRequestANewFeature;
        private ToolStripMenuItem tsmiViewTheLatestNews;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem tsmiVisitUsOnTheWeb;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripButton tsbTail;
        private ToolStripButton tsbTailDisabled;
        private ToolStripMenuItem tsmiBookmarks;
        private ToolStripMenuItem tsmiBookmarkToggle;
        private ToolStripMenuItem tsmiBookmarkNext;
        private ToolStripMenuItem tsmiBookmarkPrevious;
        private ToolStripMenuItem tsmiBookmarksClearAll;
        private ToolStripMenuItem tsmiFilters;
        private ToolStripMenuItem tsmiFilterUndo;
        private ToolStripMenuItem tsmiFilterRedo;
        private ToolStripSeparator tssFilter1;
        private ToolStripMenuItem tsmiFilterEdit;
        private ToolStripMenuItem tsmiFilterManage;
        private ToolStripSeparator tssFilterRecentSeparator;
        private ToolStripMenuItem tsmiRecentFiltersList;
        private ToolStripMenuItem tsmiFilterClearAll;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem tsmiViewFind;
        private ToolStripMenuItem tsmiViewFindNext;
        private ToolStripMenuItem tsmiViewSelection;
        private ToolStripMenuItem tsmiViewRefresh;
        private ToolStripButton tsbLevelError;
        private ToolStripButton tsbLevelWarning;
        private ToolStripButton tsbLevelInfo;
        private ToolStripButton tsbLevelDebug;
        private ToolStripSeparator tssFilter;
        private ToolStripButton tsbFilter;
        private ToolStripSeparator tssSearch;
        private ToolStripButton tsbBookmarkToggle;
        private ToolStripButton tsbBookmarkPrevious;
        private ToolStripButton tsbBookmarkNext;
        private ToolStripSeparator tssSeverity;
        private ToolStripButton tsbBookmarksClearAll;
        private ToolStripButton tsbFilterClear;
        private ToolStripButton tsbFilterUndo;
        private ToolStripButton tsbFilterRedo;
        private ToolStripButton tsbLevelError2;
        private ToolStripButton tsbLevelWarning2;
        private ToolStripButton tsbLevelInfo2;
        private ToolStripButton tsbLevelDebug2;
        private ToolStripSeparator tssBookmark;
        private ToolStripButton tsbViewFind;
        private ToolStripButton tsbLevelFatal;
        private ToolStripButton tsbLevelFatal2;
        private ToolStripButton tsbLevelTrace;
        private ToolStripButton tsbLevelTrace2;
        private ToolStripButton tsbLevelBlank;
        private ToolStripButton tsbLevelUnknown;
        private ToolStripButton tsbLevelUnknown2;
        private ToolStripMenuItem tsmiFilePrint;
        private ToolStripMenuItem tsmiFileExport;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripButton tsbViewChart;
        private ToolStripMenuItem tsmiViewHelp;
        private ToolStripMenuItem tsmiWhereToBegin;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripButton tsbHelp;
        protected SplitContainer splitContainer1;
        private ToolStripMenuItem tsmiViewLineProperties;
        private ToolStripButton tsbViewLineProperties;
        private ToolStripMenuItem tsmiMultiFiles;
        private ToolStripMenuItem tsmiMultiFileSyncViews;
        private ToolStripMenuItem tsmiMultiFileMerge;
        private ToolStripMenuItem tsmiMultiFileSplit;
        private ToolStripMenuItem tsmiViewChart;
        private ToolStripButton tsbViewUseBlankParser;
        protected ToolStripMenuItem tsmiHighlights;
        private ToolStripMenuItem tsmiHighlightsEdit;
        private ToolStripMenuItem tsmiHighlightManage;
        private ToolStripSeparator tssHighlightRecentSeparator;
        private ToolStripMenuItem tsmiRecentHighlightsList;
        private ToolStripMenuItem tsmiViewOverview;
        private ToolStripMenuItem tsmiEncoding;
        private ToolStripMenuItem tsmiViewGoToLine;
        private ToolStripButton tsbViewGoToLine;
        private ToolStripMenuItem tsmiViewFindPrevious;
        private ToolStripMenuItem tsmiFileCloseF4;
        private ToolTip toolTip1;
        protected FilterAdvancedControl filterAdvancedControl1;
        protected Panel panelBasic;
        private ToolStripMenuItem tsmiDeleteFileContents;
        private ToolStripMenuItem tsmiViewUseBlankParser;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem tsmiViewTail;
        private ToolStripMenuItem tsmiViewTailDisabled;
        private ToolStripMenuItem tsmiViewTailAutoscroll;
        private ToolStripMenuItem tsmiViewTailAutoscrollDisabled;
        private ToolStripMenuItem tsmiViewFolderWatcher;
        private ToolStripButton tsbViewFolderWatcher;
        protected BellavexTabControl bellavexTabControlTop;
        protected BellavexTabControl bellavexTabControlBottom;
        private ToolStripMenuItem tsmiFont;
        private ToolStripMenuItem tsmiFontSelect;
        private ToolStripMenuItem tsmiFontZoomIn;
        private ToolStripMenuItem tsmiFontZoomOut;
        private ToolStripMenuItem tsmiFontRestore;
        private ToolStripMenuItem tsmiViewFindResults;
        protected ToolStripButton toolStripFileSelector;
        private System.ComponentModel.IContainer components;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Order matters: the form is registered globally first, InitializeComponent creates the
        /// controls, and only then can the filter processor, the severity manager and the panel be
        /// built on those controls.
        /// </summary>
        public LogViewerForm(string[] args)
        {
            _commandLineArgs = args;
            Program.AppForm = this;
            InitializeComponent();
            // ApplicationName is virtual and is read during construction, so a subclass override
            // runs before the subclass constructor body has executed.
            Text = ApplicationName;
            ProcessFilterAction = new FilterActionProcessor(filterAdvancedControl1);
            SeverityButtonStateManager = CreateSeverityButtonStateManager();

            CreateLogViewerFormPanel();
        }

        /// <summary>
        /// Creates the basic panel over the two tab controls and the split container. In the basic
        /// version, the upgrade note is appended to the tooltips of NotBasic-tagged toolbar items
        /// and of the items in each top-level menu's dropdown. Only one level of dropdown is
        /// visited.
        /// </summary>
        protected virtual void CreateLogViewerFormPanel()
        {
            _logViewerFormPanel = new LogViewerFormPanelBasic(this, bellavexTabControlTop, bellavexTabControlBottom, splitContainer1);
            if (IsBasicVersion)
            {
                AddNotInBasicToTooltipForToolStripItemsByTag(toolStripMain.Items);
                foreach (ToolStripMenuItem item in menuStrip.Items)
                {
                    AddNotInBasicToTooltipForToolStripItemsByTag(item.DropDownItems);
                }
            }
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Hook run last while the form is closing, after preferences are saved.
        /// </summary>
        protected virtual void ApplicationIsClosing()
        {
        }

        public virtual string ApplicationName
        {
            get
            {
                return "TelsaRio© Basic";
            }
        }

        public virtual void ParserChanged()
        {
        }

        /// <summary>
        /// Base version supplies a disabled chart control. Subclasses override it to give each grid
        /// form a working chart.
        /// </summary>
        public virtual IChartControl GetNewChartControl(LogFileGridForm gridForm, string fileName, FileSettings fileSettings)
        {
            return new ChartControlDisabled();
        }

        public virtual void NotifyFileOpened()
        {
        }

        /// <summary>
        /// Hides and disables the advanced filter control at load and brings it to the front. Any
        /// exception is logged instead of thrown, so loading continues.
        /// </summary>
        protected virtual void LoadFormHandler()
        {
            try
            {
                filterAdvancedControl1.Enabled = filterAdvancedControl1.Visible = false;
                filterAdvancedControl1.BringToFront();
            }
            catch (Exception ex)
            {
                _logger.Error("AppForm Exception caught: " + ex.Message);
            }
        }

        public virtual void LogFileClosing()
        {
        }

        /// <summary>
        /// Calls AppPreferencesChanged on every open grid form through the panel.
        /// </summary>
        public virtual void NotifyAppPreferencesChanged()
        {
            LoopOverEveryGridForm(delegate(LogFileGridForm gridForm)
                                  {
                                      gridForm.AppPreferencesChanged();
                                  });
        }

        /// <summary>
        /// Order: apply always-on-top, then the form setup hook, then build the three recent-item
        /// menus from configuration, then the upgrade item and the tooltip check state. After that
        /// come panel load, start-up files and control refresh. Failures in that last group are
        /// only logged, and the timer starts regardless.
        /// </summary>
        private void LogViewerForm_Load(object sender, EventArgs e)
        {
            TopMost = AppConfig.Instance.AppPreferencesConfig.AlwaysOnTop;
            AutomatedUITesting.DynamicallyLoadTestingDllIfPresent();
            LoadFormHandler();
            MRUFiles = new MenuItemMRUHandler(tsmiFile, MRUFileItem_Handler);
            MRUFiles.Update(AppConfig.Instance.AppPreferencesConfig.FilesMRUList.CopyList);

            MRUFilters = new MenuItemMRUHandler(tsmiFilters, MRUFilterItem_Handler);
            MRUFilters.Update(AppConfig.Instance.AppPreferencesConfig.FiltersMRUList.CopyList);

            MRUHighlights = new MenuItemMRUHandler(tsmiHighlights, MRUHighlightItem_Handler);
            MRUHighlights.Update(AppConfig.Instance.AppPreferencesConfig.HighlightsMRUList.CopyList);

            tsmiUpgrade.Visible = IsBasicVersion;

            // Overrides the designer's default check state with the stored preference.
            tsmiViewGridTooltipProperties.Checked = AppConfig.Instance.AppPreferencesConfig.DisplayGridToolstripPopups;

            try
            {
                _logViewerFormPanel.Load();
                OpenFilesOnAppStart();
                UpdateControls();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception caught: " + ex.Message);
            }
            finally
            {
                _appTimer.StartTimer();
            }
        }

        public virtual bool IsBasicVersion
        {
            get
            {
                return true;
            }
        }

        public virtual bool IsPremiumVersion
        {
            get
            {
                return false;
            }
        }

        public delegate void LogViewerGridFormInvoker(LogFileGridForm gridForm);

        /// <summary>
        /// Runs the delegate once for each grid form the panel holds. Preference changes, syncing
        /// and the open-file snapshot all go through it.
        /// </summary>
        public void LoopOverEveryGridForm(LogViewerGridFormInvoker method)
        {
            _logViewerFormPanel.LoopOverEveryGridForm(method);
        }

        /// <summary>
        /// Saves the open files, panel preferences and configuration before the closing hook runs.
        /// Closing is never cancelled here.
        /// </summary>
        private void LogViewerAppForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            UpdateOpenFileList();
            _logViewerFormPanel.SavePreferences();
            AppConfig.Instance.XmlWrite();
            ApplicationIsClosing();
        }

        /// <summary>
        /// Replaces the saved open-file list with the files open now. That list is what
        /// OpenFilesOnAppStart reopens next time, so closing with no files saves an empty list.
        /// </summary>
        private void UpdateOpenFileList()
        {
            AppConfig.Instance.AppPreferencesConfig.OpenFileList.Clear();

            LoopOverEveryGridForm(delegate(LogFileGridForm gridForm)
                                  {
                                      AppConfig.Instance.AppPreferencesConfig.OpenFileList.Add(gridForm.LogFile.FileName);
                                  });
        }

        /// <summary>
        /// Public way for other classes to stop tailing. It writes the configuration only when
        /// monitoring was actually on.
        /// </summary>
        public void DisableFileMonitoring()
        {
            if (AppConfig.Instance.AppPreferencesConfig.FileMonitoringEnabled)
            {
                AppConfig.Instance.AppPreferencesConfig.FileMonitoringEnabled = false;
                AppConfig.Instance.XmlWrite();
                EnableTailToolStripItems();
            }
        }

        /// <summary>
        /// Null when no grid form is active, which is why each handler above checks before using
        /// it. A call from a background thread blocks in Invoke until the UI thread answers.
        /// </summary>
        public LogFileGridForm ActiveLogFileGridForm
        {
            get
            {
                // Check to see if a background thread is making this call.
                if (InvokeRequired)
                {
                    // The thread-safe delegate takes no parameters and returns LogFileGridForm.
                    return (Invoke(new ThreadSafeActiveLogFileGridFormDelegate(ThreadSafeActiveLogFileGridForm))
                        as LogFileGridForm);
                }
                // Otherwise, the UI thread is making this call, so the
                // call can directly access the UI thread's UI control.
                return ThreadSafeActiveLogFileGridForm();
            }
        }

        // The thread-safe delegate used above to make a call.
        private delegate LogFileGridForm ThreadSafeActiveLogFileGridFormDelegate();

        // The thread-safe call which returns the active log file grid form.
        private LogFileGridForm ThreadSafeActiveLogFileGridForm()
        {
            // The panel decides which grid form is active. This method is reached only on the UI
            // thread.
            return _logViewerFormPanel.ThreadSafeActiveLogFileGridForm();
        }

        /// <summary>
        /// The Resize handler is attached in InitializeComponent, before the constructor creates
        /// the panel, so a resize in that gap finds the field still null.
        /// </summary>
        private void LogViewerAppForm_Resize(object sender, EventArgs e)
        {
            if (_logViewerFormPanel == null)
            {
                return;
            }
            _logViewerFormPanel.Resize();
        }

        /// <summary>
        /// Applies tag rules to one level of items. The first of RequiresLogFile, RequiresTab and
        /// RequiresPremium found in the tag decides the state, and in the basic version NotBasic
        /// then forces the item off. Items without a string tag are left alone. For example,
        /// "RequiresLogFile|NotBasic" with a file open is enabled and then disabled again in the
        /// basic version.
        /// </summary>
        protected void EnableToolStripItemsByTag(System.Collections.IList items)
        {
            foreach (object itm in items)
            {
                var item = itm as ToolStripItem;
                if (item == null)
                {
                    continue;
                }
                var tag = item.Tag as string;
                if (string.IsNullOrEmpty(tag))
                {
                    continue;
                }
                if (tag.Contains("RequiresLogFile"))
                {
                    item.Enabled = ActiveLogFileGridForm != null;
                }
                else if (tag.Contains("RequiresTab"))
                {
                    item.Enabled = _logViewerFormPanel.OpenDocumentCount > 0;
                }
                else if (tag.Contains("RequiresPremium"))
                {
                    item.Enabled = IsPremiumVersion;
                }

                if (IsBasicVersion && tag.Contains("NotBasic"))
                {
                    item.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Only for the basic version: for each NotBasic-tagged item it builds a tooltip from the
        /// item text with mnemonic ampersands removed when none exists, then appends the upgrade
        /// note. "&amp;Print" becomes "Print - upgrade required". Each call appends the note again.
        /// </summary>
        protected void AddNotInBasicToTooltipForToolStripItemsByTag(System.Collections.IList items)
        {
            if (!IsBasicVersion)
            {
                return;
            }
            foreach (object itm in items)
            {
                var item = itm as ToolStripItem;
                if (item == null)
                {
                    continue;
                }
                var tag = item.Tag as string;
                if (string.IsNullOrEmpty(tag))
                {
                    continue;
                }
                if (IsBasicVersion && tag.Contains("NotBasic"))
                {
                    if (string.IsNullOrEmpty(item.ToolTipText))
                    {
                        item.ToolTipText = item.Text.Replace("&", "");
                    }
                    item.ToolTipText += " - upgrade required";
                }
            }
        }

        #endregion Public Methods

        /// <summary>
        /// Clicks the toolbar button programmatically, so other classes reach the same handler
        /// chain as a user click.
        /// </summary>
        public void LinePropertiesWindowShow()
        {
            tsbViewLineProperties.PerformClick();
        }

        /// <summary>
        /// Public entry that clicks the menu item, running the protected close-all-but-this logic
        /// through its handler.
        /// </summary>
        public void CloseAllButThisOne()
        {
            tsmiWindowCloseAllButThis.PerformClick();
        }

        #region ToolStripMenuItem - TrainingVideos...

        private void tsmiTrainingVideos_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/index.php/trainingvideos");
        }

        #endregion ToolStripMenuItem - TrainingVideos...

        #region ToolStripMenuItem - Upgrade...

        private void tsmiUpgrade_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/index.php/download");
        }

        #endregion ToolStripMenuItem - Upgrade...

        #region ToolStripMenuItem - Encoding

        /// <summary>
        /// On OK from the encoding dialog, tells all grids that preferences changed and refreshes
        /// the controls.
        /// </summary>
        private void tsmiEncoding_Click(object sender, EventArgs e)
        {
            var encodingForm = new EncodingForm();
            if (DialogResult.OK == encodingForm.ShowDialog(this))
            {
                NotifyAppPreferencesChanged();
                UpdateControls();
            }
        }

        #endregion ToolStripMenuItem - Encoding

        #region ToolBar - File List...

        /// <summary>
        /// Builds a new context menu listing every top tab by its text. Each menu item's Tag stores
        /// the tab's index, and the menu opens at the mouse position.
        /// </summary>
        private void toolStripFileSelector_Click(object sender, EventArgs e)
        {
            var menu = new ContextMenuStrip();

            for (int i = 0; i < bellavexTabControlTop.TabPages.Count; i++)
            {
                var tabPage = bellavexTabControlTop.TabPages[i] as BellavexTabPage;
                var tsmi = menu.Items.Add(tabPage.Text, Resources.LogViewer, toolStripFileSelectorMenuItem_Click);
                tsmi.Tag = i;
            }

            PointToClient(Control.MousePosition);
            menu.Show(Control.MousePosition, ToolStripDropDownDirection.BelowLeft);
        }

        private void toolStripFileSelectorMenuItem_Click(object sender, EventArgs e)
        {
            // Reads back the index stored at build time. The bounds check covers tabs closed
            // between opening the menu and clicking an item.
            var index = (int)((ToolStripMenuItem)sender).Tag;
            if (bellavexTabControlTop.TabPages.Count > index)
            {
                bellavexTabControlTop.SelectTab(index);
            }
        }

        #endregion

        #region BellavexTabControl Events

        /// <summary>
        /// Closing a bottom tab closes the form hosted in that page, not the page itself.
        /// </summary>
        private void tabControlBottom_OnClose(object sender, BellavexTabControl.TabCloseEventArgs e)
        {
            var bellavexTabPage = bellavexTabControlBottom.TabPages[e.TabIndex] as BellavexTabPage;
            bellavexTabPage.Form.Close();
        }

        /// <summary>
        /// Keeps the feature windows in step with the selected bottom tab.
        /// </summary>
        private void tabControlBottom_SelectedChanged(object sender, EventArgs e)
        {
            FeatureFormsManager.UpdateFeatureContents();
        }

        /// <summary>
        /// Reads the page before RemoveAt so it can still be disposed afterwards. The sequence
        /// matches CloseActiveFile, with an added forced collection.
        /// </summary>
        private void tabControlTop_OnClose(object sender, BellavexTabControl.TabCloseEventArgs e)
        {
            var bellavexTabPage = bellavexTabControlTop.TabPages[e.TabIndex] as BellavexTabPage;
            bellavexTabControlTop.TabPages.RemoveAt(e.TabIndex);
            // Mono keeps the index of a removed selected page that was not the last, but does not show the page now at it
            bellavexTabControlTop.SelectedTab?.Show();
            bellavexTabPage.Dispose();
            GC.Collect();
            LogFileClosing();
        }

        private void tabControlTop_SelectedChanged(object sender, EventArgs e)
        {
            GridFormActivated();
        }

        #endregion BellavexTabControl Events

        /// <summary>
        /// Runs when the selected top tab changes. Subclasses can extend it and keep the base
        /// refresh.
        /// </summary>
        public virtual void GridFormActivated()
        {
            UpdateControls();
            UpdateChartFormUserControl();
        }

        /// <summary>
        /// Shows the active file's chart control in the chart window, or empties that window when
        /// no file is active. It does nothing when the chart window has no active form.
        /// </summary>
        private void UpdateChartFormUserControl()
        {
            BellavexTabPageForm chartForm = FeatureFormsManager[LogViewerFeatureFormsManager.Chart].ActiveForm();
            if (ActiveLogFileGridForm != null && chartForm != null)
            {
                chartForm.SetUserControl(ActiveLogFileGridForm.LogChartControl.UserControl);
            }
            else if (chartForm != null)
            {
                chartForm.SetUserControl(null);
            }
        }

        /// <summary>
        /// Central refresh of enabled state. The tag rules are applied last, so items with tags end
        /// with the tag-based state. The severity buttons carry no tag, so they keep the state
        /// EnableButtons gives them.
        /// </summary>
        public void UpdateControls()
        {
            SeverityButtonStateManager.EnableButtons(ActiveLogFileGridForm != null);

            tsmiFileClose.Enabled = _logViewerFormPanel.OpenDocumentCount > 0;

            // Null-checked because the manager comes from the panel.
            if (FeatureFormsManager != null)
            {
                FeatureFormsManager.UpdateFeatureContents();
            }
            LogViewerStatusBar.Update(statusStrip);
            EnableFilterButtons();
            UpdateBookmarkToolstripItems();
            EnableTailToolStripItems();
            EnableToolStripItemsByTag(menuStrip.Items);
            EnableToolStripItemsByTag(toolStripMain.Items);
        }

        private void tsmiMultiFiles_DropDownOpened(object sender, EventArgs e)
        {
            EnableToolStripItemsByTag(tsmiMultiFiles.DropDownItems);
        }

        /// <summary>
        /// Disposes the designer's container, which owns the tooltip component, before the base
        /// form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds and lays out every control and wires the event handlers. The Tag strings set here
        /// are the inputs to EnableToolStripItemsByTag and
        /// AddNotInBasicToTooltipForToolStripItemsByTag, and the recent-list placeholder tags match
        /// none of their rules.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(LogViewerForm));
            toolTip1 = new ToolTip(components);
            panelBasic = new Panel();
            splitContainer1 = new SplitContainer();
            bellavexTabControlTop = new BellavexTabControl();
            bellavexTabControlBottom = new BellavexTabControl();
            filterAdvancedControl1 = new FilterAdvancedControl();
            statusStrip = new StatusStrip();
            toolStripStatusLabel1 = new ToolStripStatusLabel();
            toolStripStatusLabel2 = new ToolStripStatusLabel();
            toolStripStatusLabel3 = new ToolStripStatusLabel();
            toolStripStatusLabel4 = new ToolStripStatusLabel();
            toolStripStatusLabel5 = new ToolStripStatusLabel();
            toolStripMain = new ToolStrip();
            tsbFileOpen = new ToolStripButton();
            tsbFilePrint = new ToolStripButton();
            tsbDeleteFileContents = new ToolStripButton();
            toolStripSeparator5 = new ToolStripSeparator();
            tsbViewParsers = new ToolStripButton();
            tsbViewUseBlankParser = new ToolStripButton();
            toolStripSeparator9 = new ToolStripSeparator();
            tsbViewLineProperties = new ToolStripButton();
            tsbViewFind = new ToolStripButton();
            tsbViewGoToLine = new ToolStripButton();
            tsbViewChart = new ToolStripButton();
            tsbViewFolderWatcher = new ToolStripButton();
            toolStripSeparator7 = new ToolStripSeparator();
            tsbHighlightsEdit = new ToolStripButton();
            tsbHighlightsClearAll = new ToolStripButton();
            toolStripSeparator10 = new ToolStripSeparator();
            tsbTail = new ToolStripButton();
            tsbTailDisabled = new ToolStripButton();
            tsbTailAutoScroll = new ToolStripButton();
            tsbTailAutoscrollDisabled = new ToolStripButton();
            tssSeverity = new ToolStripSeparator();
            tsbFontSelect = new ToolStripButton();
            tsbFontZoomIn = new ToolStripButton();
            tsbFontZoomOut = new ToolStripButton();
            tsbFontRestore = new ToolStripButton();
            toolStripSeparator14 = new ToolStripSeparator();
            tsbLevelFatal = new ToolStripButton();
            tsbLevelFatal2 = new ToolStripButton();
            tsbLevelError = new ToolStripButton();
            tsbLevelError2 = new ToolStripButton();
            tsbLevelWarning = new ToolStripButton();
            tsbLevelWarning2 = new ToolStripButton();
            tsbLevelInfo = new ToolStripButton();
            tsbLevelInfo2 = new ToolStripButton();
            tsbLevelDebug = new ToolStripButton();
            tsbLevelDebug2 = new ToolStripButton();
            tsbLevelTrace = new ToolStripButton();
            tsbLevelTrace2 = new ToolStripButton();
            tsbLevelBlank = new ToolStripButton();
            tsbLevelUnknown = new ToolStripButton();
            tsbLevelUnknown2 = new ToolStripButton();
            tssFilter = new ToolStripSeparator();
            tsbFilter = new ToolStripButton();
            tsbFilterClear = new ToolStripButton();
            tsbFilterUndo = new ToolStripButton();
            tsbFilterRedo = new ToolStripButton();
            tssSearch = new ToolStripSeparator();
            tsbBookmarkToggle = new ToolStripButton();
            tsbBookmarkPrevious = new ToolStripButton();
            tsbBookmarkNext = new ToolStripButton();
            tsbBookmarksClearAll = new ToolStripButton();
            tssBookmark = new ToolStripSeparator();
            tsbMultifileSync = new ToolStripButton();
            tsbMultiFileMerge = new ToolStripButton();
            tsbMultiFileSplit = new ToolStripButton();
            toolStripSeparator13 = new ToolStripSeparator();
            tsbHelp = new ToolStripButton();
            toolStripFileSelector = new ToolStripButton();
            menuStrip = new MenuStrip();
            tsmiFile = new ToolStripMenuItem();
            tsmiFileOpen = new ToolStripMenuItem();
            tsmiFileClose = new ToolStripMenuItem();
            tsmiFileCloseF4 = new ToolStripMenuItem();
            tsmiDeleteFileContents = new ToolStripMenuItem();
            tsmiFilePrint = new ToolStripMenuItem();
            tsmiFileExport = new ToolStripMenuItem();
            toolStripSeparator4 = new ToolStripSeparator();
            tsmiFileRecentFiles = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            tsmiFileExit = new ToolStripMenuItem();
            tsmiView = new ToolStripMenuItem();
            tsmiViewToolbar = new ToolStripMenuItem();
            tsmiViewStatusBar = new ToolStripMenuItem();
            tsmiViewGridTooltipProperties = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            tsmiViewParsers = new ToolStripMenuItem();
            tsmiViewUseBlankParser = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            tsmiViewPreferences = new ToolStripMenuItem();
            tsmiViewOverview = new ToolStripMenuItem();
            toolStripSeparator11 = new ToolStripSeparator();
            tsmiViewLineProperties = new ToolStripMenuItem();
            tsmiViewGoToLine = new ToolStripMenuItem();
            tsmiViewChart = new ToolStripMenuItem();
            tsmiViewFolderWatcher = new ToolStripMenuItem();
            tsmiViewSelection = new ToolStripMenuItem();
            tsmiViewRefresh = new ToolStripMenuItem();
            toolStripSeparator15 = new ToolStripSeparator();
            tsmiViewFind = new ToolStripMenuItem();
            tsmiViewFindNext = new ToolStripMenuItem();
            tsmiViewFindPrevious = new ToolStripMenuItem();
            tsmiViewFindResults = new ToolStripMenuItem();
            toolStripSeparator16 = new ToolStripSeparator();
            tsmiViewTail = new ToolStripMenuItem();
            tsmiViewTailDisabled = new ToolStripMenuItem();
            tsmiViewTailAutoscroll = new ToolStripMenuItem();
            tsmiViewTailAutoscrollDisabled = new ToolStripMenuItem();
            tsmiHighlights = new ToolStripMenuItem();
            tsmiHighlightsEdit = new ToolStripMenuItem();
            tsmiHighlightsClearAll = new ToolStripMenuItem();
            tsmiHighlightManage = new ToolStripMenuItem();
            tssHighlightRecentSeparator = new ToolStripSeparator();
            tsmiRecentHighlightsList = new ToolStripMenuItem();
            tsmiFilters = new ToolStripMenuItem();
            tsmiFilterUndo = new ToolStripMenuItem();
            tsmiFilterRedo = new ToolStripMenuItem();
            tsmiFilterClearAll = new ToolStripMenuItem();
            tssFilter1 = new ToolStripSeparator();
            tsmiFilterEdit = new ToolStripMenuItem();
            tsmiFilterManage = new ToolStripMenuItem();
            tssFilterRecentSeparator = new ToolStripSeparator();
            tsmiRecentFiltersList = new ToolStripMenuItem();
            tsmiFont = new ToolStripMenuItem();
            tsmiFontSelect = new ToolStripMenuItem();
            tsmiFontZoomIn = new ToolStripMenuItem();
            tsmiFontZoomOut = new ToolStripMenuItem();
            tsmiFontRestore = new ToolStripMenuItem();
            tsmiBookmarks = new ToolStripMenuItem();
            tsmiBookmarkToggle = new ToolStripMenuItem();
            tsmiBookmarkPrevious = new ToolStripMenuItem();
            tsmiBookmarkNext = new ToolStripMenuItem();
            tsmiBookmarksClearAll = new ToolStripMenuItem();
            tsmiMultiFiles = new ToolStripMenuItem();
            tsmiMultiFileSyncViews = new ToolStripMenuItem();
            tsmiMultiFileMerge = new ToolStripMenuItem();
            tsmiMultiFileSplit = new ToolStripMenuItem();
            tsmiEncoding = new ToolStripMenuItem();
            tsmiWindow = new ToolStripMenuItem();
            tsmiWindowCloseAll = new ToolStripMenuItem();
            tsmiWindowCloseAllButThis = new ToolStripMenuItem();
            tsmiUpgrade = new ToolStripMenuItem();
            tsmiTrainingVideos = new ToolStripMenuItem();
            tsmiHelp = new ToolStripMenuItem();
            tsmiViewHelp = new ToolStripMenuItem();
            tsmiWhereToBegin = new ToolStripMenuItem();
            toolStripSeparator12 = new ToolStripSeparator();
            tsmiLogABug = new ToolStripMenuItem();
            tsmiRequestANewFeature = new ToolStripMenuItem();
            tsmiViewTheLatestNews = new ToolStripMenuItem();
            tsmiVisitUsOnTheWeb = new ToolStripMenuItem();
            toolStripSeparator8 = new ToolStripSeparator();
            tsmiHelpAbout = new ToolStripMenuItem();
            panelBasic.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            statusStrip.SuspendLayout();
            toolStripMain.SuspendLayout();
            menuStrip.SuspendLayout();
            SuspendLayout();
            //
            // panelBasic
            //
            panelBasic.Controls.Add(splitContainer1);
            panelBasic.Dock = DockStyle.Fill;
            panelBasic.Location = new Point(0, 75);
            panelBasic.Name = "panelBasic";
            panelBasic.Size = new Size(1325, 462);
            panelBasic.TabIndex = 9;
            //
            // splitContainer1
            //
            splitContainer1.BackColor = Color.Teal;
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = Orientation.Horizontal;
            splitContainer1.Panel1.Controls.Add(bellavexTabControlTop);
            splitContainer1.Panel2.Controls.Add(bellavexTabControlBottom);
            splitContainer1.Size = new Size(1325, 462);
            splitContainer1.SplitterDistance = 374;
            splitContainer1.SplitterWidth = 2;
            splitContainer1.TabIndex = 3;
            //
            // bellavexTabControlTop
            //
            bellavexTabControlTop.Dock = DockStyle.Fill;
            bellavexTabControlTop.DrawMode = TabDrawMode.OwnerDrawFixed;
            bellavexTabControlTop.Font = new Font("Courier New", 10f);
            bellavexTabControlTop.Location = new Point(0, 0);
            bellavexTabControlTop.Name = "bellavexTabControlTop";
            bellavexTabControlTop.SelectedIndex = 0;
            bellavexTabControlTop.ShowToolTips = true;
            bellavexTabControlTop.Size = new Size(1325, 374);
            bellavexTabControlTop.TabIndex = 0;
            bellavexTabControlTop.TabStop = false;
            bellavexTabControlTop.OnClose += new BellavexTabControl.OnTabClose(tabControlTop_OnClose);
            bellavexTabControlTop.SelectedIndexChanged += new EventHandler(tabControlTop_SelectedChanged);
            //
            // bellavexTabControlBottom
            //
            bellavexTabControlBottom.Alignment = TabAlignment.Bottom;
            bellavexTabControlBottom.Dock = DockStyle.Fill;
            bellavexTabControlBottom.DrawMode = TabDrawMode.OwnerDrawFixed;
            bellavexTabControlBottom.Font = new Font("Courier New", 10f);
            bellavexTabControlBottom.Location = new Point(0, 0);
            bellavexTabControlBottom.Name = "bellavexTabControlBottom";
            bellavexTabControlBottom.SelectedIndex = 0;
            bellavexTabControlBottom.ShowToolTips = true;
            bellavexTabControlBottom.Size = new Size(1325, 86);
            bellavexTabControlBottom.TabIndex = 0;
            bellavexTabControlBottom.TabStop = false;
            bellavexTabControlBottom.OnClose += new BellavexTabControl.OnTabClose(tabControlBottom_OnClose);
            bellavexTabControlBottom.SelectedIndexChanged += new EventHandler(tabControlBottom_SelectedChanged);
            //
            // filterAdvancedControl1
            //
            filterAdvancedControl1.AutoSize = true;
            filterAdvancedControl1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            filterAdvancedControl1.BackColor = Color.FromArgb(224, 224, 224);
            filterAdvancedControl1.Dock = DockStyle.Top;
            filterAdvancedControl1.Location = new Point(0, 49);
            filterAdvancedControl1.Margin = new Padding(0);
            filterAdvancedControl1.Name = "filterAdvancedControl1";
            filterAdvancedControl1.Padding = new Padding(0, 0, 3, 0);
            filterAdvancedControl1.Size = new Size(1325, 26);
            filterAdvancedControl1.Status = "Use the above text field to enter a string based filter.";
            filterAdvancedControl1.TabIndex = 0;
            //
            // statusStrip
            //
            statusStrip.Items.AddRange(new ToolStripItem[] { toolStripStatusLabel1, toolStripStatusLabel2, toolStripStatusLabel3, toolStripStatusLabel4, toolStripStatusLabel5 });
            statusStrip.Location = new Point(0, 537);
            statusStrip.Name = "statusStrip";
            statusStrip.Size = new Size(1325, 24);
            statusStrip.TabIndex = 3;
            statusStrip.Text = "statusStrip1";
            //
            // toolStripStatusLabel1
            //
            toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            toolStripStatusLabel1.Size = new Size(822, 19);
            toolStripStatusLabel1.Spring = true;
            toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            toolStripStatusLabel1.TextAlign = ContentAlignment.MiddleLeft;
            //
            // toolStripStatusLabel2
            //
            toolStripStatusLabel2.BorderSides = ToolStripStatusLabelBorderSides.All;
            toolStripStatusLabel2.BorderStyle = Border3DStyle.Sunken;
            toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            toolStripStatusLabel2.Size = new Size(122, 19);
            toolStripStatusLabel2.Text = "toolStripStatusLabel2";
            //
            // toolStripStatusLabel3
            //
            toolStripStatusLabel3.BorderSides = ToolStripStatusLabelBorderSides.All;
            toolStripStatusLabel3.BorderStyle = Border3DStyle.Sunken;
            toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            toolStripStatusLabel3.Size = new Size(122, 19);
            toolStripStatusLabel3.Text = "toolStripStatusLabel3";
            //
            // toolStripStatusLabel4
            //
            toolStripStatusLabel4.BorderSides = ToolStripStatusLabelBorderSides.All;
            toolStripStatusLabel4.BorderStyle = Border3DStyle.Sunken;
            toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            toolStripStatusLabel4.Size = new Size(122, 19);
            toolStripStatusLabel4.Text = "toolStripStatusLabel4";
            //
            // toolStripStatusLabel5
            //
            toolStripStatusLabel5.BorderSides = ToolStripStatusLabelBorderSides.All;
            toolStripStatusLabel5.BorderStyle = Border3DStyle.Sunken;
            toolStripStatusLabel5.Name = "toolStripStatusLabel5";
            toolStripStatusLabel5.Size = new Size(122, 19);
            toolStripStatusLabel5.Text = "toolStripStatusLabel5";
            //
            // toolStripMain
            //
            toolStripMain.Items.AddRange(new ToolStripItem[] {
                tsbFileOpen, tsbFilePrint, tsbDeleteFileContents, toolStripSeparator5,
                tsbViewParsers, tsbViewUseBlankParser, toolStripSeparator9,
                tsbViewLineProperties, tsbViewFind, tsbViewGoToLine, tsbViewChart, tsbViewFolderWatcher, toolStripSeparator7,
                tsbHighlightsEdit, tsbHighlightsClearAll, toolStripSeparator10,
                tsbTail, tsbTailDisabled, tsbTailAutoScroll, tsbTailAutoscrollDisabled, tssSeverity,
                tsbFontSelect, tsbFontZoomIn, tsbFontZoomOut, tsbFontRestore, toolStripSeparator14,
                tsbLevelFatal, tsbLevelFatal2, tsbLevelError, tsbLevelError2, tsbLevelWarning, tsbLevelWarning2,
                tsbLevelInfo, tsbLevelInfo2, tsbLevelDebug, tsbLevelDebug2, tsbLevelTrace, tsbLevelTrace2,
                tsbLevelBlank, tsbLevelUnknown, tsbLevelUnknown2, tssFilter,
                tsbFilter, tsbFilterClear, tsbFilterUndo, tsbFilterRedo, tssSearch,
                tsbBookmarkToggle, tsbBookmarkPrevious, tsbBookmarkNext, tsbBookmarksClearAll, tssBookmark,
                tsbMultifileSync, tsbMultiFileMerge, tsbMultiFileSplit, toolStripSeparator13,
                tsbHelp, toolStripFileSelector });
            toolStripMain.Location = new Point(0, 24);
            toolStripMain.Name = "toolStripMain";
            toolStripMain.Size = new Size(1325, 25);
            toolStripMain.TabIndex = 1;
            toolStripMain.Text = "toolStrip1";
            //
            // tsbFileOpen
            //
            tsbFileOpen.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbFileOpen.Image = (Image)resources.GetObject("tsbFileOpen.Image");
            tsbFileOpen.ImageTransparentColor = Color.Magenta;
            tsbFileOpen.Name = "tsbFileOpen";
            tsbFileOpen.Size = new Size(23, 22);
            tsbFileOpen.Tag = "";
            tsbFileOpen.Text = "Open Log File";
            tsbFileOpen.Click += new EventHandler(tsbFileOpen_Click);
            //
            // tsbFilePrint
            //
            tsbFilePrint.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbFilePrint.Image = (Image)resources.GetObject("tsbFilePrint.Image");
            tsbFilePrint.ImageTransparentColor = Color.Magenta;
            tsbFilePrint.Name = "tsbFilePrint";
            tsbFilePrint.Size = new Size(23, 22);
            tsbFilePrint.Tag = "RequiresLogFile|NotBasic";
            tsbFilePrint.Text = "Print";
            tsbFilePrint.Click += new EventHandler(tsbFilePrint_Click);
            //
            // tsbDeleteFileContents
            //
            tsbDeleteFileContents.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbDeleteFileContents.Image = (Image)resources.GetObject("tsbDeleteFileContents.Image");
            tsbDeleteFileContents.ImageTransparentColor = Color.Magenta;
            tsbDeleteFileContents.Name = "tsbDeleteFileContents";
            tsbDeleteFileContents.Size = new Size(23, 22);
            tsbDeleteFileContents.Tag = "RequiresLogFile|NotBasic";
            tsbDeleteFileContents.Text = "Delete the contents of the current file";
            tsbDeleteFileContents.Click += new EventHandler(tsbFileDelete_Click);
            //
            // toolStripSeparator5
            //
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new Size(6, 25);
            //
            // tsbViewParsers
            //
            tsbViewParsers.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbViewParsers.Image = (Image)resources.GetObject("tsbViewParsers.Image");
            tsbViewParsers.ImageTransparentColor = Color.Magenta;
            tsbViewParsers.Name = "tsbViewParsers";
            tsbViewParsers.Size = new Size(23, 22);
            tsbViewParsers.Tag = "";
            tsbViewParsers.Text = "Log File Parsers";
            tsbViewParsers.Click += new EventHandler(tsbViewParsers_Click);
            //
            // tsbViewUseBlankParser
            //
            tsbViewUseBlankParser.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbViewUseBlankParser.Image = (Image)resources.GetObject("tsbViewUseBlankParser.Image");
            tsbViewUseBlankParser.ImageTransparentColor = Color.Magenta;
            tsbViewUseBlankParser.Name = "tsbViewUseBlankParser";
            tsbViewUseBlankParser.Size = new Size(23, 22);
            tsbViewUseBlankParser.Tag = "RequiresLogFile";
            tsbViewUseBlankParser.Text = "Use \"Blank\" Log File Parser";
            tsbViewUseBlankParser.Click += new EventHandler(tsbViewUseBlankParser_Click);
            //
            // toolStripSeparator9
            //
            toolStripSeparator9.Name = "toolStripSeparator9";
            toolStripSeparator9.Size = new Size(6, 25);
            //
            // tsbViewLineProperties
            //
            tsbViewLineProperties.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbViewLineProperties.Image = (Image)resources.GetObject("tsbViewLineProperties.Image");
            tsbViewLineProperties.ImageTransparentColor = Color.Magenta;
            tsbViewLineProperties.Name = "tsbViewLineProperties";
            tsbViewLineProperties.Size = new Size(23, 22);
            tsbViewLineProperties.Tag = "";
            tsbViewLineProperties.Text = "Show Line Properties Window";
            tsbViewLineProperties.Click += new EventHandler(tsbViewLineProperties_Click);
            //
            // tsbViewFind
            //
            tsbViewFind.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbViewFind.Image = (Image)resources.GetObject("tsbViewFind.Image");
            tsbViewFind.ImageTransparentColor = Color.Magenta;
            tsbViewFind.Name = "tsbViewFind";
            tsbViewFind.Size = new Size(23, 22);
            tsbViewFind.Tag = "";
            tsbViewFind.Text = "Show Find Window";
            tsbViewFind.Click += new EventHandler(tsbViewFind_Click);
            //
            // tsbViewGoToLine
            //
            tsbViewGoToLine.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbViewGoToLine.Image = (Image)resources.GetObject("tsbViewGoToLine.Image");
            tsbViewGoToLine.ImageTransparentColor = Color.Magenta;
            tsbViewGoToLine.Name = "tsbViewGoToLine";
            tsbViewGoToLine.Size = new Size(23, 22);
            tsbViewGoToLine.Tag = "RequiresLogFile";
            tsbViewGoToLine.Text = "Go To Line";
            tsbViewGoToLine.Click += new EventHandler(tsbViewGoToLine_Click);
            //
            // tsbViewChart
            //
            tsbViewChart.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbViewChart.Image = (Image)resources.GetObject("tsbViewChart.Image");
            tsbViewChart.ImageTransparentColor = Color.Magenta;
            tsbViewChart.Name = "tsbViewChart";
            tsbViewChart.Size = new Size(23, 22);
            tsbViewChart.Tag = "NotBasic";
            tsbViewChart.Text = "Show Chart Window";
            tsbViewChart.Click += new EventHandler(tsbViewChart_Click);
            //
            // tsbViewFolderWatcher
            //
            tsbViewFolderWatcher.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbViewFolderWatcher.Image = (Image)resources.GetObject("tsbViewFolderWatcher.Image");
            tsbViewFolderWatcher.ImageTransparentColor = Color.Magenta;
            tsbViewFolderWatcher.Name = "tsbViewFolderWatcher";
            tsbViewFolderWatcher.Size = new Size(23, 22);
            tsbViewFolderWatcher.Tag = "RequiresPremium|NotBasic";
            tsbViewFolderWatcher.Text = "Show Folder Watcher Window";
            tsbViewFolderWatcher.Click += new EventHandler(tsbViewFolderWatcher_Click);
            //
            // toolStripSeparator7
            //
            toolStripSeparator7.Name = "toolStripSeparator7";
            toolStripSeparator7.Size = new Size(6, 25);
            //
            // tsbHighlightsEdit
            //
            tsbHighlightsEdit.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbHighlightsEdit.Image = (Image)resources.GetObject("tsbHighlightsEdit.Image");
            tsbHighlightsEdit.ImageTransparentColor = Color.Magenta;
            tsbHighlightsEdit.Name = "tsbHighlightsEdit";
            tsbHighlightsEdit.Size = new Size(23, 22);
            tsbHighlightsEdit.Tag = "RequiresLogFile";
            tsbHighlightsEdit.Text = "Highlights";
            tsbHighlightsEdit.Click += new EventHandler(tsbHighlights_Click);
            //
            // tsbHighlightsClearAll
            //
            tsbHighlightsClearAll.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbHighlightsClearAll.Image = (Image)resources.GetObject("tsbHighlightsClearAll.Image");
            tsbHighlightsClearAll.ImageTransparentColor = Color.Magenta;
            tsbHighlightsClearAll.Name = "tsbHighlightsClearAll";
            tsbHighlightsClearAll.Size = new Size(23, 22);
            tsbHighlightsClearAll.Tag = "RequiresLogFile";
            tsbHighlightsClearAll.Text = "Clear All Highlights";
            tsbHighlightsClearAll.ToolTipText = "Clear All Highlights";
            tsbHighlightsClearAll.Click += new EventHandler(tsbHighlightsClear_Click);
            //
            // toolStripSeparator10
            //
            toolStripSeparator10.Name = "toolStripSeparator10";
            toolStripSeparator10.Size = new Size(6, 25);
            //
            // tsbTail
            //
            tsbTail.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbTail.Image = (Image)resources.GetObject("tsbTail.Image");
            tsbTail.ImageTransparentColor = Color.Magenta;
            tsbTail.Name = "tsbTail";
            tsbTail.Size = new Size(23, 22);
            tsbTail.Tag = "";
            tsbTail.Text = "toolStripButton1";
            tsbTail.ToolTipText = "Tail Enabled - Press to Disable";
            tsbTail.Click += new EventHandler(tsbTail_Click);
            //
            // tsbTailDisabled
            //
            tsbTailDisabled.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbTailDisabled.Image = (Image)resources.GetObject("tsbTailDisabled.Image");
            tsbTailDisabled.ImageTransparentColor = Color.Magenta;
            tsbTailDisabled.Name = "tsbTailDisabled";
            tsbTailDisabled.Size = new Size(23, 22);
            tsbTailDisabled.Tag = "";
            tsbTailDisabled.Text = "toolStripButton1";
            tsbTailDisabled.ToolTipText = "Tail Disabled - Press to Enable";
            tsbTailDisabled.Click += new EventHandler(tsbTailDisabled_Click);
            //
            // tsbTailAutoScroll
            //
            tsbTailAutoScroll.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbTailAutoScroll.Image = (Image)resources.GetObject("tsbTailAutoScroll.Image");
            tsbTailAutoScroll.ImageTransparentColor = Color.Magenta;
            tsbTailAutoScroll.Name = "tsbTailAutoScroll";
            tsbTailAutoScroll.Size = new Size(23, 22);
            tsbTailAutoScroll.Tag = "";
            tsbTailAutoScroll.Text = "Autoscroll Enabled - Click to Disable";
            tsbTailAutoScroll.Click += new EventHandler(tsbTailAutoScroll_Click);
            //
            // tsbTailAutoscrollDisabled
            //
            tsbTailAutoscrollDisabled.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbTailAutoscrollDisabled.Image = (Image)resources.GetObject("tsbTailAutoscrollDisabled.Image");
            tsbTailAutoscrollDisabled.ImageTransparentColor = Color.Magenta;
            tsbTailAutoscrollDisabled.Name = "tsbTailAutoscrollDisabled";
            tsbTailAutoscrollDisabled.Size = new Size(23, 22);
            tsbTailAutoscrollDisabled.Tag = "";
            tsbTailAutoscrollDisabled.Text = "Autoscroll Disabled - Click to Enable";
            tsbTailAutoscrollDisabled.Click += new EventHandler(tsbTailAutoscrollDisabled_Click);
            //
            // tssSeverity
            //
            tssSeverity.Name = "tssSeverity";
            tssSeverity.Size = new Size(6, 25);
            //
            // tsbFontSelect
            //
            tsbFontSelect.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbFontSelect.Image = (Image)resources.GetObject("tsbFontSelect.Image");
            tsbFontSelect.ImageTransparentColor = Color.Magenta;
            tsbFontSelect.Name = "tsbFontSelect";
            tsbFontSelect.Size = new Size(23, 22);
            tsbFontSelect.Tag = "RequiresLogFile|NotBasic";
            tsbFontSelect.Text = "Set the Font";
            tsbFontSelect.Click += new EventHandler(tsbFontSelect_Click);
            //
            // tsbFontZoomIn
            //
            tsbFontZoomIn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbFontZoomIn.Image = (Image)resources.GetObject("tsbFontZoomIn.Image");
            tsbFontZoomIn.ImageTransparentColor = Color.Magenta;
            tsbFontZoomIn.Name = "tsbFontZoomIn";
            tsbFontZoomIn.Size = new Size(23, 22);
            tsbFontZoomIn.Tag = "RequiresLogFile|NotBasic";
            tsbFontZoomIn.Text = "Zoom In";
            tsbFontZoomIn.Click += new EventHandler(tsbFontZoomIn_Click);
            //
            // tsbFontZoomOut
            //
            tsbFontZoomOut.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbFontZoomOut.Image = (Image)resources.GetObject("tsbFontZoomOut.Image");
            tsbFontZoomOut.ImageTransparentColor = Color.Magenta;
            tsbFontZoomOut.Name = "tsbFontZoomOut";
            tsbFontZoomOut.Size = new Size(23, 22);
            tsbFontZoomOut.Tag = "RequiresLogFile|NotBasic";
            tsbFontZoomOut.Text = "Zoom Out";
            tsbFontZoomOut.Click += new EventHandler(tsbFontZoomOut_Click);
            //
            // tsbFontRestore
            //
            tsbFontRestore.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbFontRestore.Image = (Image)resources.GetObject("tsbFontRestore.Image");
            tsbFontRestore.ImageTransparentColor = Color.Magenta;
            tsbFontRestore.Name = "tsbFontRestore";
            tsbFontRestore.Size = new Size(23, 22);
            tsbFontRestore.Tag = "RequiresLogFile|NotBasic";
            tsbFontRestore.Text = "Clear Zooming";
            tsbFontRestore.Click += new EventHandler(tsbFontRestore_Click);
            //
            // toolStripSeparator14
            //
            toolStripSeparator14.Name = "toolStripSeparator14";
            toolStripSeparator14.Size = new Size(6, 25);
            //
            // tsbLevelFatal
            //
            tsbLevelFatal.CheckOnClick = true;
            tsbLevelFatal.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbLevelFatal.Image = (Image)resources.GetObject("tsbLevelFatal.Image");
            tsbLevelFatal.ImageTransparentColor = Color.Magenta;
            tsbLevelFatal.Name = "tsbLevelFatal";
            tsbLevelFatal.Size = new Size(23, 22);
            tsbLevelFatal.Text = "Fatal Lines";
            tsbLevelFatal.Click += new EventHandler(tsbLevelFatal_Click);
            //
            // tsbLevelFatal2
            //
            tsbLevelFatal2.CheckOnClick = true;
            tsbLevelFatal2.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbLevelFatal2.Image = (Image)resources.GetObject("tsbLevelFatal2.Image");
            tsbLevelFatal2.ImageTransparentColor = Color.Magenta;
            tsbLevelFatal2.Name = "tsbLevelFatal2";
            tsbLevelFatal2.Size = new Size(23, 22);
            tsbLevelFatal2.Text = "Fatal Lines 2";
            tsbLevelFatal2.Click += new EventHandler(tsbLevelFatal2_Click);
            //
            // tsbLevelError
            //
            tsbLevelError.CheckOnClick = true;
            tsbLevelError.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbLevelError.Image = (Image)resources.GetObject("tsbLevelError.Image");
            tsbLevelError.ImageTransparentColor = Color.Magenta;
            tsbLevelError.Name = "tsbLevelError";
            tsbLevelError.Size = new Size(23, 22);
            tsbLevelError.Text = "Error Lines";
            tsbLevelError.Click += new EventHandler(tsbLevelError_Click);
            //
            // tsbLevelError2
            //
            tsbLevelError2.CheckOnClick = true;
            tsbLevelError2.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbLevelError2.Image = (Image)resources.GetObject("tsbLevelError2.Image");
            tsbLevelError2.ImageTransparentColor = Color.Magenta;
            tsbLevelError2.Name = "tsbLevelError2";
            tsbLevelError2.Size = new Size(23, 22);
            tsbLevelError2.Text = "Error Lines 2";
            tsbLevelError2.Click += new EventHandler(tsbLevelError2_Click);
            //
            // tsbLevelWarning
            //
            tsbLevelWarning.CheckOnClick = true;
            tsbLevelWarning.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbLevelWarning.Image = (Image)resources.GetObject("tsbLevelWarning.Image");
            tsbLevelWarning.ImageTransparentColor = Color.Magenta;
            tsbLevelWarning.Name = "tsbLevelWarning";
            tsbLevelWarning.Size = new Size(23, 22);
            tsbLevelWarning.Text = "Warning Lines";
            tsbLevelWarning.Click += new EventHandler(tsbLevelWarning_Click);
            //
            // tsbLevelWarning2
            //
            tsbLevelWarning2.CheckOnClick = true;
            tsbLevelWarning2.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbLevelWarning2.Image = (Image)resources.GetObject("tsbLevelWarning2.Image");
            tsbLevelWarning2.ImageTransparentColor = Color.Magenta;
            tsbLevelWarning2.Name = "tsbLevelWarning2";
            tsbLevelWarning2.Size = new Size(23, 22);
            tsbLevelWarning2.Text = "Warning";
            tsbLevelWarning2.Click += new EventHandler(tsbLevelWarning2_Click);
            //
            // tsbLevelInfo
            //
            tsbLevelInfo.CheckOnClick = true;
            tsbLevelInfo.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbLevelInfo.Image = (Image)resources.GetObject("tsbLevelInfo.Image");
            tsbLevelInfo.ImageTransparentColor = Color.Magenta;
            tsbLevelInfo.Name = "tsbLevelInfo";
            tsbLevelInfo.Size = new Size(23, 22);
            tsbLevelInfo.Text = "Info Lines";
            tsbLevelInfo.Click += new EventHandler(tsbLevelInfo_Click);
            //
            // tsbLevelInfo2
            //
            tsbLevelInfo2.CheckOnClick = true;
            tsbLevelInfo2.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbLevelInfo2.Image = (Image)resources.GetObject("tsbLevelInfo2.Image");
            tsbLevelInfo2.ImageTransparentColor = Color.Magenta;
            tsbLevelInfo2.Name = "tsbLevelInfo2";
            tsbLevelInfo2.Size = new Size(23, 22);
            tsbLevelInfo2.Text = "Info";
            tsbLevelInfo2.Click += new EventHandler(tsbLevelInfo2_Click);
            //
            // tsbLevelDebug
            //
            tsbLevelDebug.CheckOnClick = true;
            tsbLevelDebug.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbLevelDebug.Image = (Image)resources.GetObject("tsbLevelDebug.Image");
            tsbLevelDebug.ImageTransparentColor = Color.Magenta;
            tsbLevelDebug.Name = "tsbLevelDebug";
            tsbLevelDebug.Size = new Size(23, 22);
            tsbLevelDebug.Text = "Debug Lines";
            tsbLevelDebug.Click += new EventHandler(tsbLevelDebug_Click);
            //
            // tsbLevelDebug2
            //
            tsbLevelDebug2.CheckOnClick = true;
            tsbLevelDebug2.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbLevelDebug2.Image = (Image)resources.GetObject("tsbLevelDebug2.Image");
            tsbLevelDebug2.ImageTransparentColor = Color.Magenta;
            tsbLevelDebug2.Name = "tsbLevelDebug2";
            tsbLevelDebug2.Size = new Size(23, 22);
            tsbLevelDebug2.Text = "Debug";
            tsbLevelDebug2.Click += new EventHandler(tsbDebug2_Click);
            //
            // tsbLevelTrace
            //
            tsbLevelTrace.CheckOnClick = true;
            tsbLevelTrace.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbLevelTrace.Image = (Image)resources.GetObject("tsbLevelTrace.Image");
            tsbLevelTrace.ImageTransparentColor = Color.Magenta;
            tsbLevelTrace.Name = "tsbLevelTrace";
            tsbLevelTrace.Size = new Size(23, 22);
            tsbLevelTrace.Text = "Trace Lines";
            tsbLevelTrace.Click += new EventHandler(tsbLevelVerbose_Click);
            //
            // tsbLevelTrace2
            //
            tsbLevelTrace2.CheckOnClick = true;
            tsbLevelTrace2.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbLevelTrace2.Image = (Image)resources.GetObject("tsbLevelTrace2.Image");
            tsbLevelTrace2.ImageTransparentColor = Color.Magenta;
            tsbLevelTrace2.Name = "tsbLevelTrace2";
            tsbLevelTrace2.Size = new Size(23, 22);
            tsbLevelTrace2.Text = "Trace Lines 2";
            tsbLevelTrace2.Click += new EventHandler(tsbLevelVerbose2_Click);
            //
            // tsbLevelBlank
            //
            tsbLevelBlank.CheckOnClick = true;
            tsbLevelBlank.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbLevelBlank.Image = (Image)resources.GetObject("tsbLevelBlank.Image");
            tsbLevelBlank.ImageTransparentColor = Color.Magenta;
            tsbLevelBlank.Name = "tsbLevelBlank";
            tsbLevelBlank.Size = new Size(23, 22);
            tsbLevelBlank.Text = "Blank Lines";
            tsbLevelBlank.Click += new EventHandler(tsbLevelBlank_Click);
            //
            // tsbLevelUnknown
            //
            tsbLevelUnknown.CheckOnClick = true;
            tsbLevelUnknown.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbLevelUnknown.Image = (Image)resources.GetObject("tsbLevelUnknown.Image");
            tsbLevelUnknown.ImageTransparentColor = Color.Magenta;
            tsbLevelUnknown.Name = "tsbLevelUnknown";
            tsbLevelUnknown.Size = new Size(23, 22);
            tsbLevelUnknown.Text = "Unknown Lines";
            tsbLevelUnknown.Click += new EventHandler(tsbLevelUnknown_Click);
            //
            // tsbLevelUnknown2
            //
            tsbLevelUnknown2.CheckOnClick = true;
            tsbLevelUnknown2.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbLevelUnknown2.Image = (Image)resources.GetObject("tsbLevelUnknown2.Image");
            tsbLevelUnknown2.ImageTransparentColor = Color.Magenta;
            tsbLevelUnknown2.Name = "tsbLevelUnknown2";
            tsbLevelUnknown2.Size = new Size(23, 22);
            tsbLevelUnknown2.Text = "Unknown Lines 2";
            tsbLevelUnknown2.Click += new EventHandler(tsbLevelUnknown2_Click);
            //
            // tssFilter
            //
            tssFilter.Name = "tssFilter";
            tssFilter.Size = new Size(6, 25);
            //
            // tsbFilter
            //
            tsbFilter.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbFilter.Image = (Image)resources.GetObject("tsbFilter.Image");
            tsbFilter.ImageTransparentColor = Color.Magenta;
            tsbFilter.Name = "tsbFilter";
            tsbFilter.Size = new Size(23, 22);
            tsbFilter.Tag = "RequiresLogFile";
            tsbFilter.Text = "Filters";
            tsbFilter.Click += new EventHandler(tsbFilter_Click);
            //
            // tsbFilterClear
            //
            tsbFilterClear.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbFilterClear.Image = (Image)resources.GetObject("tsbFilterClear.Image");
            tsbFilterClear.ImageTransparentColor = Color.Magenta;
            tsbFilterClear.Name = "tsbFilterClear";
            tsbFilterClear.Size = new Size(23, 22);
            tsbFilterClear.Tag = "";
            tsbFilterClear.Text = "Clear All Filters Except Multiline";
            tsbFilterClear.Click += new EventHandler(tsbFilterClear_Click);
            //
            // tsbFilterUndo
            //
            tsbFilterUndo.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbFilterUndo.Image = (Image)resources.GetObject("tsbFilterUndo.Image");
            tsbFilterUndo.ImageTransparentColor = Color.Magenta;
            tsbFilterUndo.Name = "tsbFilterUndo";
            tsbFilterUndo.Size = new Size(23, 22);
            tsbFilterUndo.Tag = "";
            tsbFilterUndo.Text = "Undo Filter";
            tsbFilterUndo.Click += new EventHandler(tsbFilterUndo_Click);
            //
            // tsbFilterRedo
            //
            tsbFilterRedo.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbFilterRedo.Image = (Image)resources.GetObject("tsbFilterRedo.Image");
            tsbFilterRedo.ImageTransparentColor = Color.Magenta;
            tsbFilterRedo.Name = "tsbFilterRedo";
            tsbFilterRedo.Size = new Size(23, 22);
            tsbFilterRedo.Tag = "";
            tsbFilterRedo.Text = "Redo Filter";
            tsbFilterRedo.Click += new EventHandler(tsbFilterRedo_Click);
            //
            // tssSearch
            //
            tssSearch.Name = "tssSearch";
            tssSearch.Size = new Size(6, 25);
            //
            // tsbBookmarkToggle
            //
            tsbBookmarkToggle.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbBookmarkToggle.Image = (Image)resources.GetObject("tsbBookmarkToggle.Image");
            tsbBookmarkToggle.ImageTransparentColor = Color.Magenta;
            tsbBookmarkToggle.Name = "tsbBookmarkToggle";
            tsbBookmarkToggle.Size = new Size(23, 22);
            tsbBookmarkToggle.Tag = "RequiresLogFile";
            tsbBookmarkToggle.Text = "Toggle Bookmark";
            tsbBookmarkToggle.Click += new EventHandler(tsbBookmarkToggle_Click);
            //
            // tsbBookmarkPrevious
            //
            tsbBookmarkPrevious.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbBookmarkPrevious.Image = (Image)resources.GetObject("tsbBookmarkPrevious.Image");
            tsbBookmarkPrevious.ImageTransparentColor = Color.Magenta;
            tsbBookmarkPrevious.Name = "tsbBookmarkPrevious";
            tsbBookmarkPrevious.Size = new Size(23, 22);
            tsbBookmarkPrevious.Tag = "";
            tsbBookmarkPrevious.Text = "Previous Bookmark";
            tsbBookmarkPrevious.Click += new EventHandler(tsbBookmarkPrevious_Click);
            //
            // tsbBookmarkNext
            //
            tsbBookmarkNext.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbBookmarkNext.Image = (Image)resources.GetObject("tsbBookmarkNext.Image");
            tsbBookmarkNext.ImageTransparentColor = Color.Magenta;
            tsbBookmarkNext.Name = "tsbBookmarkNext";
            tsbBookmarkNext.Size = new Size(23, 22);
            tsbBookmarkNext.Tag = "";
            tsbBookmarkNext.Text = "Next Bookmark";
            tsbBookmarkNext.Click += new EventHandler(tsbBookmarkNext_Click);
            //
            // tsbBookmarksClearAll
            //
            tsbBookmarksClearAll.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbBookmarksClearAll.Image = (Image)resources.GetObject("tsbBookmarksClearAll.Image");
            tsbBookmarksClearAll.ImageTransparentColor = Color.Magenta;
            tsbBookmarksClearAll.Name = "tsbBookmarksClearAll";
            tsbBookmarksClearAll.Size = new Size(23, 22);
            tsbBookmarksClearAll.Tag = "";
            tsbBookmarksClearAll.Text = "Clear All Bookmarks";
            tsbBookmarksClearAll.Click += new EventHandler(tsbBookmarksClearAll_Click);
            //
            // tssBookmark
            //
            tssBookmark.Name = "tssBookmark";
            tssBookmark.Size = new Size(6, 25);
            //
            // tsbMultifileSync
            //
            tsbMultifileSync.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbMultifileSync.Image = (Image)resources.GetObject("tsbMultifileSync.Image");
            tsbMultifileSync.ImageTransparentColor = Color.Magenta;
            tsbMultifileSync.Name = "tsbMultifileSync";
            tsbMultifileSync.Size = new Size(23, 22);
            tsbMultifileSync.Tag = "RequiresLogFile";
            tsbMultifileSync.Text = "Synchronize All open files to the time of the selected line";
            tsbMultifileSync.Click += new EventHandler(tsbMultifileSync_Click);
            //
            // tsbMultiFileMerge
            //
            tsbMultiFileMerge.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbMultiFileMerge.Image = (Image)resources.GetObject("tsbMultiFileMerge.Image");
            tsbMultiFileMerge.ImageTransparentColor = Color.Magenta;
            tsbMultiFileMerge.Name = "tsbMultiFileMerge";
            tsbMultiFileMerge.Size = new Size(23, 22);
            tsbMultiFileMerge.Tag = "RequiresLogFile|NotBasic";
            tsbMultiFileMerge.Text = "Merge Multiple files into One File";
            tsbMultiFileMerge.Click += new EventHandler(tsbMultiFileMerge_Click);
            //
            // tsbMultiFileSplit
            //
            tsbMultiFileSplit.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbMultiFileSplit.Image = (Image)resources.GetObject("tsbMultiFileSplit.Image");
            tsbMultiFileSplit.ImageTransparentColor = Color.Magenta;
            tsbMultiFileSplit.Name = "tsbMultiFileSplit";
            tsbMultiFileSplit.Size = new Size(23, 22);
            tsbMultiFileSplit.Tag = "RequiresLogFile|NotBasic";
            tsbMultiFileSplit.Text = "Split in Multiple Files";
            tsbMultiFileSplit.Click += new EventHandler(tsbMultiFileSplit_Click);
            //
            // toolStripSeparator13
            //
            toolStripSeparator13.Name = "toolStripSeparator13";
            toolStripSeparator13.Size = new Size(6, 25);
            //
            // tsbHelp
            //
            tsbHelp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbHelp.Image = (Image)resources.GetObject("tsbHelp.Image");
            tsbHelp.ImageTransparentColor = Color.Magenta;
            tsbHelp.Name = "tsbHelp";
            tsbHelp.Size = new Size(23, 22);
            tsbHelp.Text = "Help Overview";
            tsbHelp.Click += new EventHandler(tsbHelp_Click);
            //
            // toolStripFileSelector
            //
            toolStripFileSelector.Alignment = ToolStripItemAlignment.Right;
            toolStripFileSelector.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripFileSelector.Image = Resources.FileList;
            toolStripFileSelector.ImageTransparentColor = Color.Magenta;
            toolStripFileSelector.Name = "toolStripFileSelector";
            toolStripFileSelector.Size = new Size(23, 22);
            toolStripFileSelector.Text = "toolStripButton1";
            toolStripFileSelector.Click += new EventHandler(toolStripFileSelector_Click);
            //
            // menuStrip
            //
            menuStrip.Items.AddRange(new ToolStripItem[] { tsmiFile, tsmiView, tsmiHighlights, tsmiFilters, tsmiFont, tsmiBookmarks, tsmiMultiFiles, tsmiEncoding, tsmiWindow, tsmiUpgrade, tsmiTrainingVideos, tsmiHelp });
            menuStrip.Location = new Point(0, 0);
            menuStrip.MdiWindowListItem = tsmiWindow;
            menuStrip.Name = "menuStrip";
            menuStrip.Size = new Size(1325, 24);
            menuStrip.TabIndex = 0;
            menuStrip.Text = "menuStrip1";
            //
            // tsmiFile
            //
            tsmiFile.DropDownItems.AddRange(new ToolStripItem[] { tsmiFileOpen, tsmiFileClose, tsmiFileCloseF4, tsmiDeleteFileContents, tsmiFilePrint, tsmiFileExport, toolStripSeparator4, tsmiFileRecentFiles, toolStripSeparator3, tsmiFileExit });
            tsmiFile.MergeIndex = 1;
            tsmiFile.Name = "tsmiFile";
            tsmiFile.Size = new Size(37, 20);
            tsmiFile.Tag = "";
            tsmiFile.Text = "&File";
            tsmiFile.DropDownOpened += new EventHandler(tsmiFile_DropDownOpened);
            //
            // tsmiFileOpen
            //
            tsmiFileOpen.Image = (Image)resources.GetObject("tsmiFileOpen.Image");
            tsmiFileOpen.Name = "tsmiFileOpen";
            tsmiFileOpen.ShortcutKeys = Keys.Control | Keys.O;
            tsmiFileOpen.Size = new Size(188, 22);
            tsmiFileOpen.Tag = "";
            tsmiFileOpen.Text = "&Open";
            tsmiFileOpen.Click += new EventHandler(tsmiFileOpen_Click);
            //
            // tsmiFileClose
            //
            tsmiFileClose.Name = "tsmiFileClose";
            tsmiFileClose.ShortcutKeys = Keys.Control | Keys.W;
            tsmiFileClose.Size = new Size(188, 22);
            tsmiFileClose.Tag = "";
            tsmiFileClose.Text = "&Close";
            tsmiFileClose.Click += new EventHandler(tsmiFileClose_Click);
            //
            // tsmiFileCloseF4
            //
            tsmiFileCloseF4.Name = "tsmiFileCloseF4";
            tsmiFileCloseF4.ShortcutKeys = Keys.Control | Keys.F4;
            tsmiFileCloseF4.Size = new Size(188, 22);
            tsmiFileCloseF4.Tag = "";
            tsmiFileCloseF4.Text = "CloseHidden";
            tsmiFileCloseF4.Visible = false;
            tsmiFileCloseF4.Click += new EventHandler(tsmiFileCloseF4_Click);
            //
            // tsmiDeleteFileContents
            //
            tsmiDeleteFileContents.Image = (Image)resources.GetObject("tsmiDeleteFileContents.Image");
            tsmiDeleteFileContents.Name = "tsmiDeleteFileContents";
            tsmiDeleteFileContents.Size = new Size(188, 22);
            tsmiDeleteFileContents.Tag = "RequiresLogFile|NotBasic";
            tsmiDeleteFileContents.Text = "&Delete File Contents";
            tsmiDeleteFileContents.Click += new EventHandler(tsmiDeleteFileContents_Click);
            //
            // tsmiFilePrint
            //
            tsmiFilePrint.Image = (Image)resources.GetObject("tsmiFilePrint.Image");
            tsmiFilePrint.Name = "tsmiFilePrint";
            tsmiFilePrint.Size = new Size(188, 22);
            tsmiFilePrint.Tag = "RequiresLogFile|NotBasic";
            tsmiFilePrint.Text = "&Print";
            tsmiFilePrint.Click += new EventHandler(tsmiFilePrint_Click);
            //
            // tsmiFileExport
            //
            tsmiFileExport.Name = "tsmiFileExport";
            tsmiFileExport.Size = new Size(188, 22);
            tsmiFileExport.Tag = "RequiresLogFile|NotBasic";
            tsmiFileExport.Text = "&Export";
            tsmiFileExport.Click += new EventHandler(tsmiFileExport_Click);
            //
            // toolStripSeparator4
            //
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new Size(185, 6);
            //
            // tsmiFileRecentFiles
            //
            tsmiFileRecentFiles.Enabled = false;
            tsmiFileRecentFiles.Name = "tsmiFileRecentFiles";
            tsmiFileRecentFiles.Size = new Size(188, 22);
            tsmiFileRecentFiles.Tag = "MRUPLACEHOLDER";
            tsmiFileRecentFiles.Text = "(Recent Files)";
            //
            // toolStripSeparator3
            //
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(185, 6);
            //
            // tsmiFileExit
            //
            tsmiFileExit.Name = "tsmiFileExit";
            tsmiFileExit.ShortcutKeys = Keys.Alt | Keys.F4;
            tsmiFileExit.Size = new Size(188, 22);
            tsmiFileExit.Tag = "";
            tsmiFileExit.Text = "E&xit";
            tsmiFileExit.Click += new EventHandler(tsmiFileExit_Click);
            //
            // tsmiView
            //
            tsmiView.DropDownItems.AddRange(new ToolStripItem[] {
                tsmiViewToolbar, tsmiViewStatusBar, tsmiViewGridTooltipProperties, toolStripSeparator2,
                tsmiViewParsers, tsmiViewUseBlankParser, toolStripSeparator1,
                tsmiViewPreferences, tsmiViewOverview, toolStripSeparator11,
                tsmiViewLineProperties, tsmiViewGoToLine, tsmiViewChart, tsmiViewFolderWatcher, tsmiViewSelection, tsmiViewRefresh, toolStripSeparator15,
                tsmiViewFind, tsmiViewFindNext, tsmiViewFindPrevious, tsmiViewFindResults, toolStripSeparator16,
                tsmiViewTail, tsmiViewTailDisabled, tsmiViewTailAutoscroll, tsmiViewTailAutoscrollDisabled });
            tsmiView.MergeIndex = 2;
            tsmiView.Name = "tsmiView";
            tsmiView.Size = new Size(44, 20);
            tsmiView.Text = "&View";
            tsmiView.DropDownOpened += new EventHandler(tsmiView_DropDownOpened);
            //
            // tsmiViewToolbar
            //
            tsmiViewToolbar.Checked = true;
            tsmiViewToolbar.CheckState = CheckState.Checked;
            tsmiViewToolbar.Name = "tsmiViewToolbar";
            tsmiViewToolbar.Size = new Size(270, 22);
            tsmiViewToolbar.Tag = "";
            tsmiViewToolbar.Text = "&Toolbar";
            tsmiViewToolbar.Click += new EventHandler(tsmiViewToolbar_Click);
            //
            // tsmiViewStatusBar
            //
            tsmiViewStatusBar.Checked = true;
            tsmiViewStatusBar.CheckState = CheckState.Checked;
            tsmiViewStatusBar.Name = "tsmiViewStatusBar";
            tsmiViewStatusBar.Size = new Size(270, 22);
            tsmiViewStatusBar.Tag = "";
            tsmiViewStatusBar.Text = "&Status Bar";
            tsmiViewStatusBar.Click += new EventHandler(tsmiViewStatusBar_Click);
            //
            // tsmiViewGridTooltipProperties
            //
            tsmiViewGridTooltipProperties.Checked = true;
            tsmiViewGridTooltipProperties.CheckState = CheckState.Checked;
            tsmiViewGridTooltipProperties.Name = "tsmiViewGridTooltipProperties";
            tsmiViewGridTooltipProperties.Size = new Size(270, 22);
            tsmiViewGridTooltipProperties.Tag = "";
            tsmiViewGridTooltipProperties.Text = "&Grid Tooltip Properties";
            tsmiViewGridTooltipProperties.Click += new EventHandler(tsmiViewGridTooltipProperties_Click);
            //
            // toolStripSeparator2
            //
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(267, 6);
            //
            // tsmiViewParsers
            //
            tsmiViewParsers.Image = (Image)resources.GetObject("tsmiViewParsers.Image");
            tsmiViewParsers.Name = "tsmiViewParsers";
            tsmiViewParsers.Size = new Size(270, 22);
            tsmiViewParsers.Tag = "";
            tsmiViewParsers.Text = "Log File &Parsers";
            tsmiViewParsers.Click += new EventHandler(tsmiViewParsers_Click);
            //
            // tsmiViewUseBlankParser
            //
            tsmiViewUseBlankParser.Name = "tsmiViewUseBlankParser";
            tsmiViewUseBlankParser.Size = new Size(270, 22);
            tsmiViewUseBlankParser.Tag = "RequiresLogFile";
            tsmiViewUseBlankParser.Text = "Use &Blank Log File Parser";
            tsmiViewUseBlankParser.Click += new EventHandler(tsmiViewUseBlankParser_Click);
            //
            // toolStripSeparator1
            //
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(267, 6);
            //
            // tsmiViewPreferences
            //
            tsmiViewPreferences.Name = "tsmiViewPreferences";
            tsmiViewPreferences.Size = new Size(270, 22);
            tsmiViewPreferences.Tag = "";
            tsmiViewPreferences.Text = "Prefere&nces";
            tsmiViewPreferences.Click += new EventHandler(tsmiViewPreferences_Click);
            //
            // tsmiViewOverview
            //
            tsmiViewOverview.Name = "tsmiViewOverview";
            tsmiViewOverview.Size = new Size(270, 22);
            tsmiViewOverview.Tag = "";
            tsmiViewOverview.Text = "&Overview";
            tsmiViewOverview.Click += new EventHandler(tsmiViewOverview_Click);
            //
            // toolStripSeparator11
            //
            toolStripSeparator11.Name = "toolStripSeparator11";
            toolStripSeparator11.Size = new Size(267, 6);
            //
            // tsmiViewLineProperties
            //
            tsmiViewLineProperties.Image = (Image)resources.GetObject("tsmiViewLineProperties.Image");
            tsmiViewLineProperties.Name = "tsmiViewLineProperties";
            tsmiViewLineProperties.ShortcutKeys = Keys.F7;
            tsmiViewLineProperties.Size = new Size(270, 22);
            tsmiViewLineProperties.Tag = "";
            tsmiViewLineProperties.Text = "&Line Properties";
            tsmiViewLineProperties.Click += new EventHandler(tsmiViewLineProperties_Click);
            //
            // tsmiViewGoToLine
            //
            tsmiViewGoToLine.Image = (Image)resources.GetObject("tsmiViewGoToLine.Image");
            tsmiViewGoToLine.Name = "tsmiViewGoToLine";
            tsmiViewGoToLine.ShortcutKeys = Keys.Control | Keys.G;
            tsmiViewGoToLine.Size = new Size(270, 22);
            tsmiViewGoToLine.Tag = "RequiresLogFile";
            tsmiViewGoToLine.Text = "Go To Line";
            tsmiViewGoToLine.Click += new EventHandler(tsmiViewGoToLine_Click);
            //
            // tsmiViewChart
            //
            tsmiViewChart.Image = (Image)resources.GetObject("tsmiViewChart.Image");
            tsmiViewChart.Name = "tsmiViewChart";
            tsmiViewChart.ShortcutKeys = Keys.F6;
            tsmiViewChart.Size = new Size(270, 22);
            tsmiViewChart.Tag = "NotBasic";
            tsmiViewChart.Text = "&Chart";
            tsmiViewChart.Click += new EventHandler(tsmiViewChart_Click);
            //
            // tsmiViewFolderWatcher
            //
            tsmiViewFolderWatcher.Image = (Image)resources.GetObject("tsmiViewFolderWatcher.Image");
            tsmiViewFolderWatcher.Name = "tsmiViewFolderWatcher";
            tsmiViewFolderWatcher.ShortcutKeys = Keys.F8;
            tsmiViewFolderWatcher.Size = new Size(270, 22);
            tsmiViewFolderWatcher.Tag = "RequiresPremium|NotBasic";
            tsmiViewFolderWatcher.Text = "Folder &Watcher";
            tsmiViewFolderWatcher.Click += new EventHandler(tsmiViewFolderWatcher_Click);
            //
            // tsmiViewSelection
            //
            tsmiViewSelection.Name = "tsmiViewSelection";
            tsmiViewSelection.Size = new Size(270, 22);
            tsmiViewSelection.Tag = "RequiresLogFile";
            tsmiViewSelection.Text = "&Selection";
            tsmiViewSelection.Click += new EventHandler(tsmiViewSelection_Click);
            //
            // tsmiViewRefresh
            //
            tsmiViewRefresh.Image = (Image)resources.GetObject("tsmiViewRefresh.Image");
            tsmiViewRefresh.Name = "tsmiViewRefresh";
            tsmiViewRefresh.ShortcutKeys = Keys.F5;
            tsmiViewRefresh.Size = new Size(270, 22);
            tsmiViewRefresh.Tag = "RequiresLogFile";
            tsmiViewRefresh.Text = "&Refresh";
            tsmiViewRefresh.Click += new EventHandler(tsmiViewRefresh_Click);
            //
            // toolStripSeparator15
            //
            toolStripSeparator15.Name = "toolStripSeparator15";
            toolStripSeparator15.Size = new Size(267, 6);
            //
            // tsmiViewFind
            //
            tsmiViewFind.Image = (Image)resources.GetObject("tsmiViewFind.Image");
            tsmiViewFind.Name = "tsmiViewFind";
            tsmiViewFind.ShortcutKeys = Keys.Control | Keys.F;
            tsmiViewFind.Size = new Size(270, 22);
            tsmiViewFind.Tag = "";
            tsmiViewFind.Text = "&Find";
            tsmiViewFind.Click += new EventHandler(tsmiViewFind_Click);
            //
            // tsmiViewFindNext
            //
            tsmiViewFindNext.Name = "tsmiViewFindNext";
            tsmiViewFindNext.ShortcutKeys = Keys.F3;
            tsmiViewFindNext.Size = new Size(270, 22);
            tsmiViewFindNext.Tag = "RequiresLogFile";
            tsmiViewFindNext.Text = "Find &Next";
            tsmiViewFindNext.Click += new EventHandler(tsmiViewFindNext_Click);
            //
            // tsmiViewFindPrevious
            //
            tsmiViewFindPrevious.Name = "tsmiViewFindPrevious";
            tsmiViewFindPrevious.ShortcutKeys = Keys.Shift | Keys.F3;
            tsmiViewFindPrevious.Size = new Size(270, 22);
            tsmiViewFindPrevious.Tag = "RequiresLogFile";
            tsmiViewFindPrevious.Text = "Find Pre&vious";
            tsmiViewFindPrevious.Click += new EventHandler(tsmiViewFindPrevious_Click);
            //
            // tsmiViewFindResults
            //
            tsmiViewFindResults.Name = "tsmiViewFindResults";
            tsmiViewFindResults.Size = new Size(270, 22);
            tsmiViewFindResults.Tag = "RequiresPremium";
            tsmiViewFindResults.Text = "Find Res&ults";
            tsmiViewFindResults.Click += new EventHandler(tsmiViewFindResults_Click);
            //
            // toolStripSeparator16
            //
            toolStripSeparator16.Name = "toolStripSeparator16";
            toolStripSeparator16.Size = new Size(267, 6);
            //
            // tsmiViewTail
            //
            tsmiViewTail.Image = (Image)resources.GetObject("tsmiViewTail.Image");
            tsmiViewTail.Name = "tsmiViewTail";
            tsmiViewTail.Size = new Size(270, 22);
            tsmiViewTail.Tag = "";
            tsmiViewTail.Text = "Tail Enabled - Select to Disable";
            tsmiViewTail.Click += new EventHandler(tsmiViewTail_Click);
            //
            // tsmiViewTailDisabled
            //
            tsmiViewTailDisabled.Image = (Image)resources.GetObject("tsmiViewTailDisabled.Image");
            tsmiViewTailDisabled.Name = "tsmiViewTailDisabled";
            tsmiViewTailDisabled.Size = new Size(270, 22);
            tsmiViewTailDisabled.Tag = "";
            tsmiViewTailDisabled.Text = "Tail Disabled - Select to Enable";
            tsmiViewTailDisabled.Click += new EventHandler(tsmiViewTailDisabled_Click);
            //
            // tsmiViewTailAutoscroll
            //
            tsmiViewTailAutoscroll.Image = (Image)resources.GetObject("tsmiViewTailAutoscroll.Image");
            tsmiViewTailAutoscroll.Name = "tsmiViewTailAutoscroll";
            tsmiViewTailAutoscroll.Size = new Size(270, 22);
            tsmiViewTailAutoscroll.Tag = "";
            tsmiViewTailAutoscroll.Text = "Autoscroll Enabled - Select to Disable";
            tsmiViewTailAutoscroll.Click += new EventHandler(tsmiViewTailAutoscrollEnabled_Click);
            //
            // tsmiViewTailAutoscrollDisabled
            //
            tsmiViewTailAutoscrollDisabled.Image = (Image)resources.GetObject("tsmiViewTailAutoscrollDisabled.Image");
            tsmiViewTailAutoscrollDisabled.Name = "tsmiViewTailAutoscrollDisabled";
            tsmiViewTailAutoscrollDisabled.Size = new Size(270, 22);
            tsmiViewTailAutoscrollDisabled.Tag = "";
            tsmiViewTailAutoscrollDisabled.Text = "Autoscroll Disabled - Select to Enable";
            tsmiViewTailAutoscrollDisabled.Click += new EventHandler(tsmiViewTailAutoscrollDisabled_Click);
            //
            // tsmiHighlights
            //
            tsmiHighlights.DropDownItems.AddRange(new ToolStripItem[] { tsmiHighlightsEdit, tsmiHighlightsClearAll, tsmiHighlightManage, tssHighlightRecentSeparator, tsmiRecentHighlightsList });
            tsmiHighlights.Name = "tsmiHighlights";
            tsmiHighlights.Size = new Size(74, 20);
            tsmiHighlights.Tag = "RequiresLogFile";
            tsmiHighlights.Text = "Hi&ghlights";
            tsmiHighlights.DropDownOpened += new EventHandler(tsmiHighlights_DropDownOpened);
            //
            // tsmiHighlightsEdit
            //
            tsmiHighlightsEdit.Image = (Image)resources.GetObject("tsmiHighlightsEdit.Image");
            tsmiHighlightsEdit.Name = "tsmiHighlightsEdit";
            tsmiHighlightsEdit.Size = new Size(176, 22);
            tsmiHighlightsEdit.Tag = "";
            tsmiHighlightsEdit.Text = "&Edit";
            tsmiHighlightsEdit.Click += new EventHandler(tsmiHighlightsEdit_Click);
            //
            // tsmiHighlightsClearAll
            //
            tsmiHighlightsClearAll.Image = (Image)resources.GetObject("tsmiHighlightsClearAll.Image");
            tsmiHighlightsClearAll.Name = "tsmiHighlightsClearAll";
            tsmiHighlightsClearAll.Size = new Size(176, 22);
            tsmiHighlightsClearAll.Tag = "";
            tsmiHighlightsClearAll.Text = "Clear All";
            tsmiHighlightsClearAll.Click += new EventHandler(tsmiHighlightsClearAll_Click);
            //
            // tsmiHighlightManage
            //
            tsmiHighlightManage.Name = "tsmiHighlightManage";
            tsmiHighlightManage.Size = new Size(176, 22);
            tsmiHighlightManage.Tag = "NotBasic";
            tsmiHighlightManage.Text = "&Manage";
            tsmiHighlightManage.Click += new EventHandler(tsmiHighlightManage_Click);
            //
            // tssHighlightRecentSeparator
            //
            tssHighlightRecentSeparator.Name = "tssHighlightRecentSeparator";
            tssHighlightRecentSeparator.Size = new Size(173, 6);
            //
            // tsmiRecentHighlightsList
            //
            tsmiRecentHighlightsList.Enabled = false;
            tsmiRecentHighlightsList.Name = "tsmiRecentHighlightsList";
            tsmiRecentHighlightsList.Size = new Size(176, 22);
            tsmiRecentHighlightsList.Tag = "MRUPLACEHOLDER";
            tsmiRecentHighlightsList.Text = "(Recent Highlights)";
            //
            // tsmiFilters
            //
            tsmiFilters.DropDownItems.AddRange(new ToolStripItem[] { tsmiFilterUndo, tsmiFilterRedo, tsmiFilterClearAll, tssFilter1, tsmiFilterEdit, tsmiFilterManage, tssFilterRecentSeparator, tsmiRecentFiltersList });
            tsmiFilters.Name = "tsmiFilters";
            tsmiFilters.Size = new Size(50, 20);
            tsmiFilters.Tag = "RequiresLogFile";
            tsmiFilters.Text = "F&ilters";
            //
            // tsmiFilterUndo
            //
            tsmiFilterUndo.Image = (Image)resources.GetObject("tsmiFilterUndo.Image");
            tsmiFilterUndo.Name = "tsmiFilterUndo";
            tsmiFilterUndo.Size = new Size(152, 22);
            tsmiFilterUndo.Text = "&Undo";
            tsmiFilterUndo.Click += new EventHandler(tsmiFilterUndo_Click);
            //
            // tsmiFilterRedo
            //
            tsmiFilterRedo.Image = (Image)resources.GetObject("tsmiFilterRedo.Image");
            tsmiFilterRedo.Name = "tsmiFilterRedo";
            tsmiFilterRedo.Size = new Size(152, 22);
            tsmiFilterRedo.Text = "&Redo";
            tsmiFilterRedo.Click += new EventHandler(tsmiFilterRedo_Click);
            //
            // tsmiFilterClearAll
            //
            tsmiFilterClearAll.Image = (Image)resources.GetObject("tsmiFilterClearAll.Image");
            tsmiFilterClearAll.Name = "tsmiFilterClearAll";
            tsmiFilterClearAll.Size = new Size(152, 22);
            tsmiFilterClearAll.Text = "Clear &All";
            tsmiFilterClearAll.Click += new EventHandler(tsmiFilterClearAllToolStripMenuItem_Click);
            //
            // tssFilter1
            //
            tssFilter1.Name = "tssFilter1";
            tssFilter1.Size = new Size(149, 6);
            //
            // tsmiFilterEdit
            //
            tsmiFilterEdit.Image = (Image)resources.GetObject("tsmiFilterEdit.Image");
            tsmiFilterEdit.Name = "tsmiFilterEdit";
            tsmiFilterEdit.ShortcutKeys = Keys.Control | Keys.R;
            tsmiFilterEdit.Size = new Size(152, 22);
            tsmiFilterEdit.Text = "&Edit";
            tsmiFilterEdit.Click += new EventHandler(tsmiFilter_Click);
            //
            // tsmiFilterManage
            //
            tsmiFilterManage.Name = "tsmiFilterManage";
            tsmiFilterManage.Size = new Size(152, 22);
            tsmiFilterManage.Text = "&Manage";
            tsmiFilterManage.Click += new EventHandler(tsmiFilterManage_Click);
            //
            // tssFilterRecentSeparator
            //
            tssFilterRecentSeparator.Name = "tssFilterRecentSeparator";
            tssFilterRecentSeparator.Size = new Size(149, 6);
            //
            // tsmiRecentFiltersList
            //
            tsmiRecentFiltersList.Enabled = false;
            tsmiRecentFiltersList.Name = "tsmiRecentFiltersList";
            tsmiRecentFiltersList.Size = new Size(152, 22);
            tsmiRecentFiltersList.Tag = "MRUPLACEHOLDER";
            tsmiRecentFiltersList.Text = "(Recent Filters)";
            //
            // tsmiFont
            //
            tsmiFont.DropDownItems.AddRange(new ToolStripItem[] { tsmiFontSelect, tsmiFontZoomIn, tsmiFontZoomOut, tsmiFontRestore });
            tsmiFont.Name = "tsmiFont";
            tsmiFont.Size = new Size(43, 20);
            tsmiFont.Tag = "RequiresLogFile";
            tsmiFont.Text = "F&ont";
            tsmiFont.ToolTipText = "Set the Font";
            tsmiFont.DropDownOpened += new EventHandler(tsmiFont_DropDownOpened);
            //
            // tsmiFontSelect
            //
            tsmiFontSelect.Image = Resources.Font;
            tsmiFontSelect.Name = "tsmiFontSelect";
            tsmiFontSelect.Size = new Size(129, 22);
            tsmiFontSelect.Tag = "NotBasic";
            tsmiFontSelect.Text = "&Font";
            tsmiFontSelect.ToolTipText = "Select the Font";
            tsmiFontSelect.Click += new EventHandler(tsmiFontSelect_Click);
            //
            // tsmiFontZoomIn
            //
            tsmiFontZoomIn.Image = Resources.ZoomIn;
            tsmiFontZoomIn.Name = "tsmiFontZoomIn";
            tsmiFontZoomIn.Size = new Size(129, 22);
            tsmiFontZoomIn.Tag = "NotBasic";
            tsmiFontZoomIn.Text = "Zoom &In";
            tsmiFontZoomIn.ToolTipText = "Zoom In";
            tsmiFontZoomIn.Click += new EventHandler(tsmiFontZoomIn_Click);
            //
            // tsmiFontZoomOut
            //
            tsmiFontZoomOut.Image = Resources.ZoomOut;
            tsmiFontZoomOut.Name = "tsmiFontZoomOut";
            tsmiFontZoomOut.Size = new Size(129, 22);
            tsmiFontZoomOut.Tag = "NotBasic";
            tsmiFontZoomOut.Text = "Zoom &Out";
            tsmiFontZoomOut.ToolTipText = "Zoom Out";
            tsmiFontZoomOut.Click += new EventHandler(tsmiFontZoomOut_Click);
            //
            // tsmiFontRestore
            //
            tsmiFontRestore.Image = Resources.ZoomClear;
            tsmiFontRestore.Name = "tsmiFontRestore";
            tsmiFontRestore.Size = new Size(129, 22);
            tsmiFontRestore.Tag = "NotBasic";
            tsmiFontRestore.Text = "&Restore";
            tsmiFontRestore.ToolTipText = "Restore the Font";
            tsmiFontRestore.Click += new EventHandler(tsmiFontRestore_Click);
            //
            // tsmiBookmarks
            //
            tsmiBookmarks.DropDownItems.AddRange(new ToolStripItem[] { tsmiBookmarkToggle, tsmiBookmarkPrevious, tsmiBookmarkNext, tsmiBookmarksClearAll });
            tsmiBookmarks.MergeAction = MergeAction.Insert;
            tsmiBookmarks.MergeIndex = 2;
            tsmiBookmarks.Name = "tsmiBookmarks";
            tsmiBookmarks.Size = new Size(78, 20);
            tsmiBookmarks.Tag = "RequiresLogFile";
            tsmiBookmarks.Text = "&Bookmarks";
            //
            // tsmiBookmarkToggle
            //
            tsmiBookmarkToggle.Image = (Image)resources.GetObject("tsmiBookmarkToggle.Image");
            tsmiBookmarkToggle.Name = "tsmiBookmarkToggle";
            tsmiBookmarkToggle.ShortcutKeys = Keys.Control | Keys.T;
            tsmiBookmarkToggle.Size = new Size(191, 22);
            tsmiBookmarkToggle.Tag = "";
            tsmiBookmarkToggle.Text = "&Toggle";
            tsmiBookmarkToggle.Click += new EventHandler(tsmiBookmarkToggle_Click);
            //
            // tsmiBookmarkPrevious
            //
            tsmiBookmarkPrevious.Image = (Image)resources.GetObject("tsmiBookmarkPrevious.Image");
            tsmiBookmarkPrevious.Name = "tsmiBookmarkPrevious";
            tsmiBookmarkPrevious.ShortcutKeys = Keys.Control | Keys.P;
            tsmiBookmarkPrevious.Size = new Size(191, 22);
            tsmiBookmarkPrevious.Tag = "";
            tsmiBookmarkPrevious.Text = "&Previous";
            tsmiBookmarkPrevious.Click += new EventHandler(tsmiBookmarkPrevious_Click);
            //
            // tsmiBookmarkNext
            //
            tsmiBookmarkNext.Image = (Image)resources.GetObject("tsmiBookmarkNext.Image");
            tsmiBookmarkNext.Name = "tsmiBookmarkNext";
            tsmiBookmarkNext.ShortcutKeys = Keys.Control | Keys.N;
            tsmiBookmarkNext.Size = new Size(191, 22);
            tsmiBookmarkNext.Tag = "";
            tsmiBookmarkNext.Text = "&Next";
            tsmiBookmarkNext.Click += new EventHandler(tsmiBookmarkNext_Click);
            //
            // tsmiBookmarksClearAll
            //
            tsmiBookmarksClearAll.Image = (Image)resources.GetObject("tsmiBookmarksClearAll.Image");
            tsmiBookmarksClearAll.Name = "tsmiBookmarksClearAll";
            tsmiBookmarksClearAll.ShortcutKeys = Keys.Control | Keys.Shift | Keys.T;
            tsmiBookmarksClearAll.Size = new Size(191, 22);
            tsmiBookmarksClearAll.Tag = "";
            tsmiBookmarksClearAll.Text = "Clear &All";
            tsmiBookmarksClearAll.Click += new EventHandler(tsmiBookmarkClearAll_Click);
            //
            // tsmiMultiFiles
            //
            tsmiMultiFiles.DropDownItems.AddRange(new ToolStripItem[] { tsmiMultiFileSyncViews, tsmiMultiFileMerge, tsmiMultiFileSplit });
            tsmiMultiFiles.Name = "tsmiMultiFiles";
            tsmiMultiFiles.Size = new Size(89, 20);
            tsmiMultiFiles.Tag = "RequiresLogFile";
            tsmiMultiFiles.Text = "&Multiple Files";
            tsmiMultiFiles.DropDownOpened += new EventHandler(tsmiMultiFiles_DropDownOpened);
            //
            // tsmiMultiFileSyncViews
            //
            tsmiMultiFileSyncViews.Image = (Image)resources.GetObject("tsmiMultiFileSyncViews.Image");
            tsmiMultiFileSyncViews.Name = "tsmiMultiFileSyncViews";
            tsmiMultiFileSyncViews.Size = new Size(372, 22);
            tsmiMultiFileSyncViews.Tag = "";
            tsmiMultiFileSyncViews.Text = "S&ynchronize All open files to the time of the selected line";
            tsmiMultiFileSyncViews.Click += new EventHandler(tsmiMultiFileSyncViews_Click);
            //
            // tsmiMultiFileMerge
            //
            tsmiMultiFileMerge.Image = (Image)resources.GetObject("tsmiMultiFileMerge.Image");
            tsmiMultiFileMerge.Name = "tsmiMultiFileMerge";
            tsmiMultiFileMerge.Size = new Size(372, 22);
            tsmiMultiFileMerge.Tag = "NotBasic";
            tsmiMultiFileMerge.Text = "&Merge Open Files";
            tsmiMultiFileMerge.Click += new EventHandler(tsmiMultiFileMerge_Click);
            //
            // tsmiMultiFileSplit
            //
            tsmiMultiFileSplit.Image = (Image)resources.GetObject("tsmiMultiFileSplit.Image");
            tsmiMultiFileSplit.Name = "tsmiMultiFileSplit";
            tsmiMultiFileSplit.Size = new Size(372, 22);
            tsmiMultiFileSplit.Tag = "NotBasic";
            tsmiMultiFileSplit.Text = "&Split Current File by Thread Id";
            tsmiMultiFileSplit.Click += new EventHandler(tsmiMultiFileSplit_Click);
            //
            // tsmiEncoding
            //
            tsmiEncoding.Name = "tsmiEncoding";
            tsmiEncoding.Size = new Size(78, 20);
            tsmiEncoding.Text = "&Encoding...";
            tsmiEncoding.Click += new EventHandler(tsmiEncoding_Click);
            //
            // tsmiWindow
            //
            tsmiWindow.DropDownItems.AddRange(new ToolStripItem[] { tsmiWindowCloseAll, tsmiWindowCloseAllButThis });
            tsmiWindow.MergeIndex = 3;
            tsmiWindow.Name = "tsmiWindow";
            tsmiWindow.Size = new Size(63, 20);
            tsmiWindow.Tag = "RequiresTab";
            tsmiWindow.Text = "&Window";
            //
            // tsmiWindowCloseAll
            //
            tsmiWindowCloseAll.Name = "tsmiWindowCloseAll";
            tsmiWindowCloseAll.Size = new Size(161, 22);
            tsmiWindowCloseAll.Tag = "";
            tsmiWindowCloseAll.Text = "&Close all";
            tsmiWindowCloseAll.Click += new EventHandler(tsmiWindowCloseAll_Click);
            //
            // tsmiWindowCloseAllButThis
            //
            tsmiWindowCloseAllButThis.Name = "tsmiWindowCloseAllButThis";
            tsmiWindowCloseAllButThis.Size = new Size(161, 22);
            tsmiWindowCloseAllButThis.Tag = "";
            tsmiWindowCloseAllButThis.Text = "Close all b&ut this";
            tsmiWindowCloseAllButThis.Click += new EventHandler(tsmiWindowCloseAllButThis_Click);
            //
            // tsmiUpgrade
            //
            tsmiUpgrade.Name = "tsmiUpgrade";
            tsmiUpgrade.Size = new Size(67, 20);
            tsmiUpgrade.Text = "Upgrade!";
            tsmiUpgrade.Click += new EventHandler(tsmiUpgrade_Click);
            //
            // tsmiTrainingVideos
            //
            tsmiTrainingVideos.Name = "tsmiTrainingVideos";
            tsmiTrainingVideos.Size = new Size(103, 20);
            tsmiTrainingVideos.Text = "&Training Videos!";
            tsmiTrainingVideos.Click += new EventHandler(tsmiTrainingVideos_Click);
            //
            // tsmiHelp
            //
            tsmiHelp.DropDownItems.AddRange(new ToolStripItem[] { tsmiViewHelp, tsmiWhereToBegin, toolStripSeparator12, tsmiLogABug, tsmiRequestANewFeature, tsmiViewTheLatestNews, tsmiVisitUsOnTheWeb, toolStripSeparator8, tsmiHelpAbout });
            tsmiHelp.Name = "tsmiHelp";
            tsmiHelp.Size = new Size(44, 20);
            tsmiHelp.Text = "&Help";
            //
            // tsmiViewHelp
            //
            tsmiViewHelp.Name = "tsmiViewHelp";
            tsmiViewHelp.Size = new Size(201, 22);
            tsmiViewHelp.Tag = "";
            tsmiViewHelp.Text = "&View Help";
            tsmiViewHelp.Click += new EventHandler(tsmiViewHelp_Click);
            //
            // tsmiWhereToBegin
            //
            tsmiWhereToBegin.Name = "tsmiWhereToBegin";
            tsmiWhereToBegin.Size = new Size(201, 22);
            tsmiWhereToBegin.Tag = "";
            tsmiWhereToBegin.Text = "Where to &Begin";
            tsmiWhereToBegin.Click += new EventHandler(tsmiWhereToBegin_Click);
            //
            // toolStripSeparator12
            //
            toolStripSeparator12.Name = "toolStripSeparator12";
            toolStripSeparator12.Size = new Size(198, 6);
            //
            // tsmiLogABug
            //
            tsmiLogABug.Name = "tsmiLogABug";
            tsmiLogABug.Size = new Size(201, 22);
            tsmiLogABug.Tag = "";
            tsmiLogABug.Text = "Log a &Bug";
            tsmiLogABug.Click += new EventHandler(tsmiLogABug_Click);
            //
            // tsmiRequestANewFeature
            //
            tsmiRequestANewFeature.Name = "tsmiRequestANewFeature";
            tsmiRequestANewFeature.Size = new Size(201, 22);
            tsmiRequestANewFeature.Tag = "";
            tsmiRequestANewFeature.Text = "Request a new &Feature";
            tsmiRequestANewFeature.Click += new EventHandler(tsmiRequestANewFeature_Click);
            //
            // tsmiViewTheLatestNews
            //
            tsmiViewTheLatestNews.Name = "tsmiViewTheLatestNews";
            tsmiViewTheLatestNews.Size = new Size(201, 22);
            tsmiViewTheLatestNews.Tag = "";
            tsmiViewTheLatestNews.Text = "View the latest &News";
            tsmiViewTheLatestNews.Click += new EventHandler(tsmiViewTheLatestNews_Click);
            //
            // tsmiVisitUsOnTheWeb
            //
            tsmiVisitUsOnTheWeb.Name = "tsmiVisitUsOnTheWeb";
            tsmiVisitUsOnTheWeb.Size = new Size(201, 22);
            tsmiVisitUsOnTheWeb.Tag = "";
            tsmiVisitUsOnTheWeb.Text = "Visit us on the &Web";
            tsmiVisitUsOnTheWeb.Click += new EventHandler(tsmiVisitUsOnTheWeb_Click);
            //
            // toolStripSeparator8
            //
            toolStripSeparator8.Name = "toolStripSeparator8";
            toolStripSeparator8.Size = new Size(198, 6);
            //
            // tsmiHelpAbout
            //
            tsmiHelpAbout.Name = "tsmiHelpAbout";
            tsmiHelpAbout.Size = new Size(201, 22);
            tsmiHelpAbout.Tag = "";
            tsmiHelpAbout.Text = "&About TelsaRio";
            tsmiHelpAbout.Click += new EventHandler(tsmiHelpAbout_Click);
            //
            // LogViewerForm
            //
            AllowDrop = true;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1325, 561);
            Controls.Add(panelBasic);
            Controls.Add(filterAdvancedControl1);
            Controls.Add(toolStripMain);
            Controls.Add(menuStrip);
            Controls.Add(statusStrip);
            Icon = (Icon)resources.GetObject("$this.Icon");
            IsMdiContainer = true;
            KeyPreview = true;
            MainMenuStrip = menuStrip;
            MinimumSize = new Size(600, 400);
            Name = "LogViewerForm";
            Text = "TelsaRio©";
            WindowState = FormWindowState.Maximized;
            FormClosing += new FormClosingEventHandler(LogViewerAppForm_FormClosing);
            Load += new EventHandler(LogViewerForm_Load);
            DragDrop += new DragEventHandler(LogViewerAppForm_DragDrop);
            DragEnter += new DragEventHandler(LogViewerAppForm_DragEnter);
            Resize += new EventHandler(LogViewerAppForm_Resize);
            panelBasic.ResumeLayout(false);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            toolStripMain.ResumeLayout(false);
            toolStripMain.PerformLayout();
            menuStrip.ResumeLayout(false);
            menuStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion Windows Form Designer generated code

        #endregion Methods
    }
}
