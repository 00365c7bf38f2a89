/*
 * Shows one log file as a document tab. A grid control from the program factory fills a panel, and
 * a chart control is made for the same file. Grid updates come back through OnGridUpdated, which
 * refreshes the title, the application's controls and a warning label. The form also searches the
 * grid, moves its selection to a date chosen elsewhere, and runs parser editing and applies the
 * result. When it closes, it saves grid and chart settings both per parser and per file. The grid
 * joins the panel and its update event only on Load, after construction.
 */
using NLog;
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Bellavex.LogParser;
using Trace = System.Diagnostics.Trace;
using System.IO;

namespace TelsaRio.UI
{
    public class LogFileGridForm : BellavexTabPageFormDocument
    {
        private static Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Set in FormClosing so that SetTitle stops touching titles while the grid is shutting
        /// down.
        /// </summary>
        private bool _closing = false;
        /// <summary>
        /// The grid is created in the constructor and disposed and set to null in Dispose.
        /// </summary>
        private LogFileGridCtrl _gridCtrl;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        /// <summary>
        /// Shown by OnGridUpdated only when filtering leaves zero visible rows; its text is
        /// replaced there.
        /// </summary>
        private System.Windows.Forms.Label labelWarning;

        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName { get { return new FileInfo(_gridCtrl.LogFile.FileName).Name; } }

        public Bellavex.LogParser.LogFile LogFile
        { get { return _gridCtrl.LogFile; } }

        public LogFileGridCtrl GridCtrl
        { get { return _gridCtrl; } }

        /// <summary>
        /// Assigned in the constructor and set to null in Dispose. FilterNotify tests it for null
        /// before use.
        /// </summary>
        public IChartControl LogChartControl { get; set; }

        public LogFileGridForm(Form parent, string sFile, IParserDefinition parserDef, FileSettings fileSettings)
            : base(parent)
        {
            // The grid exists before InitializeComponent but is not placed in panel1 until the
            // Load handler runs.
            _gridCtrl = Program.Factory.CreateLogFileGridCtrl(this, parserDef);

            _logger.Trace("LogViewerGridForm!");

            InitializeComponent();

            var fileInfo = new FileInfo(sFile);
            // This is the initial caption; SetTitle later sets the tab text and tooltip once a
            // parser update arrives.
            this.Text = fileInfo.Name;

            // Each grid form gets its own chart, built from the file name and the saved file
            // settings.
            LogChartControl = Program.AppForm.GetNewChartControl(this, fileInfo.Name, fileSettings);
        }

        private void LogFileGridForm_Load(object sender, EventArgs e)
        {
            _logger.Trace("Form Load");

            // Setup the main form
            _gridCtrl.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            _gridCtrl.Dock = DockStyle.Fill;
            this.panel1.Controls.Add(_gridCtrl);

            _gridCtrl.Focus();

            // Because the subscription happens here, grid updates raised before Load do not reach
            // OnGridUpdated.
            _gridCtrl.OnDoGridUpdated += new LogFileGridCtrl.DoGridUpdated(OnGridUpdated);
        }

        /// <summary>
        /// Called when grid signals a event.
        /// </summary>
        /// <param name="action">The event number.</param>
        public void OnGridUpdated(int action)
        {
            // Only parser updates rebuild the title, which carries the date range and file size.
            // Every action still refreshes the application's controls and the warning label.
            if (action == (int)LogFileGridCtrl.GridUpdateAction.Parser)
            {
                SetTitle();
            }

            Program.AppForm.UpdateControls();
            // The message separates two cases. An empty file shows the empty text. For a file with
            // rows that filters hide, for example RowCount 500, RowCountFiltered 0 and filters
            // applied, the filter message replaces it.
            labelWarning.Visible = _gridCtrl.LogFile.LogLines.RowCountFiltered == 0;
            if (labelWarning.Visible)
            {
                labelWarning.Text = "Your log file is empty.";
                if (_gridCtrl.LogFile.LogLines.RowCount > 0 &&
                    _gridCtrl.LogFile.Filters.FiltersApplied)
                {
                    labelWarning.Text = "Your filters have hidden all of the lines for this file. You will need to undo some filters before you will see any data in this grid.";
                }
            }
        }

        /// <summary>
        /// Builds a date-range string and a tooltip such as "a.log | File Size: 3 MB | range". They
        /// go to the TabPage when one exists, otherwise to the form's own Text and ToolTipText.
        /// </summary>
        private void SetTitle()
        {
            if (!_closing)
            {
                string text = "";

                // The date range is only read when at least one row survives filtering, so a fully
                // filtered file gets no range.
                if (_gridCtrl.LogFile.LogLines.RowCountFiltered > 0)
                {
                    string startDate = "";
                    string endDate = "";

                    _gridCtrl.LogFile.LogLines.DateRange(ref startDate, ref endDate);

                    text += startDate;
                    // With both dates the text is "start - end". If one is empty, only the other
                    // appears; start "" and end "12:00" give "12:00".
                    if (!string.IsNullOrEmpty(startDate) && !string.IsNullOrEmpty(endDate))
                    {
                        text += " - " + endDate;
                    }
                    else
                    {
                        text += endDate;
                    }
                }

                FileInfo fileInfo = new FileInfo(_gridCtrl.LogFile.FileName);
                // If the file no longer exists on disk, neither the title nor the tooltip is
                // changed.
                if (fileInfo.Exists)
                {
                    // Integer division truncates to whole megabytes, so a 1.5 MB file shows 1 and
                    // anything under 1 MB shows 0.
                    long size = fileInfo.Length / (1024 * 1024);

                    string toolTip = "";
                    // An empty range drops the " | " separator along with it.
                    string rangeText = string.IsNullOrEmpty(text) ? "" : " | " + text;
                    toolTip = string.Format("{0} | File Size: {1} MB {2}",
                        AppConfig.Instance.AppPreferencesConfig.DisplayFullPathInTitleBar ? fileInfo.FullName : fileInfo.Name,
                        size.ToString(),
                        rangeText);

                    if (TabPage != null)
                    {
                        TabPage.Text = fileInfo.Name;
                        TabPage.ToolTipText = toolTip;
                    }
                    else
                    {
                        this.Text = fileInfo.Name;
                        this.ToolTipText = toolTip;
                    }
                }

                _logger.Debug("Title: " + this.Text);
            }
        }

        /// <summary>
        /// Returns the row index of the match, or -1. An empty grid returns -1 before any search.
        /// </summary>
        public int Find(string value, bool ignoreCase, bool wholeWord, bool forward, bool regularExpression, bool wrap)
        {
            if (_gridCtrl.DataGridView.RowCount == 0)
            {
                return -1;
            }

            int nRow = 0;

            using (new WaitCursor())
            {
                _logger.Trace("Finding '" + value + "' " + ignoreCase + ", " + wholeWord + ", " + forward + ", " + regularExpression);

                // Without wrap, the search starts at the first selected row, or at row 0 when
                // nothing is selected. With wrap, the start depends on direction.
                if (!wrap)
                {
                    if (_gridCtrl.Selection.SelectedRows.Count > 0)
                    {
                        nRow = _gridCtrl.Selection.SelectedRows[0].Index;
                    }
                    else
                    {
                        nRow = 0;
                    }
                }
                else
                {
                    if (forward)
                    {
                        nRow = 0;
                    }
                    else
                    {
                        // Backward with wrap starts at the last row. In a 200-row grid that is row
                        // 199.
                        nRow = _gridCtrl.DataGridView.RowCount - 1;
                    }
                }

                // The wrap flag is also passed to the search itself, beyond choosing the start
                // row.
                nRow = _gridCtrl.LogFile.LogLines.Search.Find(nRow, value, ignoreCase, wholeWord, forward, regularExpression, wrap);
                // Only a hit moves the selection; a miss leaves the current selection as it was.
                if (nRow != -1)
                {
                    _gridCtrl.Selection.SelectRowAndScrollIntoView(nRow);
                }

                return nRow;
            }
        }

        private void GridForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Set before the grid closes so that any title update raised during the close is
            // ignored.
            _closing = true;
            _gridCtrl.Close();

            SaveFileSettings();
        }

        /// <summary>
        /// Collects grid and chart settings into one FileSettings, then stores it twice: once keyed
        /// by the parser's name and once by this file's path.
        /// </summary>
        public void SaveFileSettings()
        {
            var fileSettings = new FileSettings();
            _gridCtrl.SaveSettings(fileSettings);
            LogChartControl.SaveSettings(fileSettings);

            fileSettings.SaveForParserDefinition(_gridCtrl.LogFile.LogLines.ParserDef.ParserName);
            fileSettings.SaveForSpecificFile(_gridCtrl.LogFile.FileName);
        }

        /// <summary>
        /// The parser dialog's result picks the path. OK takes the dialog's chosen definition.
        /// Retry opens the wizard on a definition built from the current parser. No opens it on a
        /// new separator parser. Cancel applies nothing.
        /// </summary>
        public void DisplayParserForm()
        {
            int nRow = -1;

            if (_gridCtrl.Selection.SelectedRows.Count > 0)
            {
                nRow = _gridCtrl.Selection.SelectedRows[0].Index;
            }

            IParserDefinition parserDef = _gridCtrl.LogFile.LogLines.ParserDef;
            ParserDefinition parserDefBeingEdited = null;

            // Starts as No, so when no parser definitions exist the dialog is skipped and the
            // new-parser wizard opens directly.
            DialogResult dlgRes = DialogResult.No;

            ParsersForm dlg = null;

            if (AppConfig.Instance.ParserDefinitions.Parsers.Count > 0)
            {
                dlg = new ParsersForm(true, parserDef.ParserName);
                dlgRes = dlg.ShowDialog(Program.AppForm);
            }

            if (dlgRes == DialogResult.OK)
            {
                parserDefBeingEdited = dlg.ParserDef;
            }
            else if (dlgRes == DialogResult.Retry)
            {
                // The wizard works on a new definition built from the current one, and any result
                // other than OK discards it.
                parserDefBeingEdited = new ParserDefinition(_gridCtrl.LogFile.LogLines.ParserDef);
                ParserWizard wizard = new ParserWizard(this, parserDefBeingEdited);
                if (wizard.ShowDialog() != DialogResult.OK)
                {
                    parserDefBeingEdited = null;
                }
                wizard.Dispose();
            }
            else if (dlgRes == DialogResult.No)
            {
                parserDefBeingEdited = new ParserDefinition();
                // The new definition is preset as a separator parser before the wizard edits it.
                parserDefBeingEdited.SetParser(ParserDefinition.ParserTypes.Separator, "", true);
                ParserWizard wizard = new ParserWizard(this, parserDefBeingEdited);
                if (wizard.ShowDialog() != DialogResult.OK)
                {
                    parserDefBeingEdited = null;
                }
                wizard.Dispose();
            }
            else if (dlgRes == DialogResult.Cancel)
            {
                parserDefBeingEdited = null;
            }

            // The dialog is disposed only after its ParserDef has been read in the OK branch.
            if (dlg != null)
            {
                dlg.Dispose();
            }

            using (new WaitCursor())
            {
                // Only a chosen or completed definition is applied. The application is notified,
                // the grid applies the definition, and the chart is flagged for the parser change.
                if (parserDefBeingEdited != null)
                {
                    Program.AppForm.ParserChanged();
                    _gridCtrl.ApplyLogFileChange(parserDefBeingEdited);
                    LogChartControl.ParserChanged = true;
                }
            }
        }

        /// <summary>
        /// Called after a filter change. It only flags the chart for a later refresh rather than
        /// redrawing it now.
        /// </summary>
        public void FilterNotify()
        {
            if (LogChartControl != null)
            {
                LogChartControl.RefreshNeeded = true;
            }
        }

        public void SyncViewToDate(DateTime? dateTime)
        {
            _logger.Trace("Sync view to date: " + (dateTime.HasValue ? dateTime.Value.ToString() : ""));

            // Do not sync view if we are the form with the focus
            if ((MyParentForm as LogViewerForm).ActiveMdiChild != this)
            {
                IParserDefinition parserDef = _gridCtrl.LogFile.LogLines.ParserDef;
                // Only files whose parser defines a date-time or time column are synced. When no
                // closest row is found (-1), the selection stays put.
                if (parserDef.DateTimeColumnIndex != -1 || parserDef.TimeColumnIndex != -1)
                {
                    int row = _gridCtrl.LogFile.LogLines.Search.FindClosestDateRow(dateTime);
                    if (row != -1)
                    {
                        _gridCtrl.Selection.SelectRowAndScrollIntoView(row);
                    }
                }
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            // under Mono a refresh reaches only the form's own children, not the grid within them
            _gridCtrl.Refresh();
        }

        public void AppPreferencesChanged()
        {
            _logger.Trace("Application preferences changed");

            // SetTitle reads DisplayFullPathInTitleBar, so a changed preference shows in the
            // tooltip from here.
            SetTitle();
            _gridCtrl.AppPreferencesChanged();
            LogChartControl.AppPreferencesChanged();

            this.Refresh();
        }

        /// <summary>
        /// Returning false for every key, without calling the base, means the form itself does no
        /// dialog-key handling.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            return false;
        }

        protected override string GetPersistString()
        {
            // Joins the type name and the file path with a comma, so the persisted string names
            // both the form type and its file.
            return this.GetType().ToString() + "," + _gridCtrl.LogFile.FileName;
        }

        /// <summary>
        /// On disposing, the grid and chart are disposed and their references set to null, then a
        /// full garbage collection is forced. The chart is disposed only when it is a Control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) { components.Dispose(); }

            if (disposing)
            {
                if (_gridCtrl != null)
                {
                    _gridCtrl.Dispose();
                }
                _gridCtrl = null;

                // The chart control is never owned by another control.  We must dispose of it.
                if (LogChartControl is Control)
                {
                    (LogChartControl as Control).Dispose();
                }
                LogChartControl = null;

                GC.Collect();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogFileGridForm));
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelWarning = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "toolStripButton1";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton2.Text = "toolStripButton2";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelWarning);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(662, 418);
            this.panel1.TabIndex = 1;
            // 
            // labelWarning
            // 
            this.labelWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.labelWarning.BackColor = System.Drawing.Color.Transparent;
            this.labelWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWarning.Location = new System.Drawing.Point(0, 0);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Padding = new System.Windows.Forms.Padding(10);
            this.labelWarning.Size = new System.Drawing.Size(662, 418);
            this.labelWarning.TabIndex = 0;
            this.labelWarning.Text = "Your filters have hidden all of the lines for this file. You will need to undo some filters before you will see any data in this grid.";
            this.labelWarning.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // LogFileGridForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(662, 418);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LogViewerGridForm";
            this.ShowInTaskbar = false;
            this.Text = "Log";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GridForm_FormClosing);
            this.Load += new System.EventHandler(this.LogFileGridForm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
