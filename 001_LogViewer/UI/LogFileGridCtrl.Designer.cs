namespace TelsaRio.UI
{
    partial class LogFileGridCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();

                _dataGridView.CellContentDoubleClick -= new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellContentDoubleClick);
                _dataGridView.CellValueNeeded -= new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGridView_CellValueNeeded);
                _dataGridView.ColumnDisplayIndexChanged -= new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridView_ColumnDisplayIndexChanged);
                _dataGridView.ColumnDividerDoubleClick -= new System.Windows.Forms.DataGridViewColumnDividerDoubleClickEventHandler(this.dataGridView_ColumnDividerDoubleClick);
                _dataGridView.ColumnHeaderMouseClick -= new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_ColumnHeaderMouseClick);
                _dataGridView.SelectionChanged -= new System.EventHandler(this.dataGridView_SelectionChanged);
                _dataGridView.MouseClick -= new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseClick);
                _dataGridView.MouseWheel -= new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseWheel);

                _dataGridView.Rows.Clear();
                _dataGridView.Columns.Clear();
                _dataGridView.Dispose();
                _dataGridView = null;

                _logFile.Dispose();

                _logFile = null;

                GridForm = null;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiColumnFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEqual = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiNotEqual = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiNotContains = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiContains = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDateGreaterOrEqual = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDateLessOrEqual = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDateRange = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBookmarks1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBookmark = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBookmarkPrevious = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBookmarkNext = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBookmarkClearAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCopyColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHighlightColumnAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHighlightColumnAllForm = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHighlightColumnCurrent = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHighlightColumnCurrentForm = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiOpenInNotepad = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpenContainingFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCloseAllButThis = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonUpgrade1 = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonUpgrade2 = new System.Windows.Forms.Button();
            this.contextMenuStrip.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiColumnFilter,
            this.tsmiBookmarks1,
            this.tsmiCopy,
            this.tsmiCopyColumns,
            this.tsmiProperties,
            this.tsmiHighlightColumnAll,
            this.tsmiHighlightColumnAllForm,
            this.tsmiHighlightColumnCurrent,
            this.tsmiHighlightColumnCurrentForm,
            this.toolStripSeparator1,
            this.tsmiOpenInNotepad,
            this.tsmiOpenContainingFolder,
            this.tsmiCloseAllButThis});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(552, 274);
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // tsmiColumnFilter
            // 
            this.tsmiColumnFilter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiEqual,
            this.tsmiNotEqual,
            this.tsmiNotContains,
            this.tsmiContains,
            this.tsmiDateGreaterOrEqual,
            this.tsmiDateLessOrEqual,
            this.tsmiDateRange});
            this.tsmiColumnFilter.Name = "tsmiColumnFilter";
            this.tsmiColumnFilter.Size = new System.Drawing.Size(551, 22);
            this.tsmiColumnFilter.Text = "Column &Filter";
            // 
            // tsmiEqual
            // 
            this.tsmiEqual.Name = "tsmiEqual";
            this.tsmiEqual.Size = new System.Drawing.Size(144, 22);
            this.tsmiEqual.Text = "&Equal";
            this.tsmiEqual.Click += new System.EventHandler(this.tsmiEqual_Click);
            // 
            // tsmiNotEqual
            // 
            this.tsmiNotEqual.Name = "tsmiNotEqual";
            this.tsmiNotEqual.Size = new System.Drawing.Size(144, 22);
            this.tsmiNotEqual.Text = "Not E&qual";
            this.tsmiNotEqual.Click += new System.EventHandler(this.tsmiNotEqual_Click);
            // 
            // tsmiNotContains
            // 
            this.tsmiNotContains.Name = "tsmiNotContains";
            this.tsmiNotContains.Size = new System.Drawing.Size(144, 22);
            this.tsmiNotContains.Text = "Not C&ontains";
            this.tsmiNotContains.Click += new System.EventHandler(this.tsmiNotContains_Click);
            // 
            // tsmiContains
            // 
            this.tsmiContains.Name = "tsmiContains";
            this.tsmiContains.Size = new System.Drawing.Size(144, 22);
            this.tsmiContains.Text = "&Contains";
            this.tsmiContains.Click += new System.EventHandler(this.tsmiContains_Click);
            // 
            // tsmiDateGreaterOrEqual
            // 
            this.tsmiDateGreaterOrEqual.Name = "tsmiDateGreaterOrEqual";
            this.tsmiDateGreaterOrEqual.Size = new System.Drawing.Size(144, 22);
            this.tsmiDateGreaterOrEqual.Text = "Date &>=";
            this.tsmiDateGreaterOrEqual.Click += new System.EventHandler(this.tsmiDateGreaterOrEqual_Click);
            // 
            // tsmiDateLessOrEqual
            // 
            this.tsmiDateLessOrEqual.Name = "tsmiDateLessOrEqual";
            this.tsmiDateLessOrEqual.Size = new System.Drawing.Size(144, 22);
            this.tsmiDateLessOrEqual.Text = "Date &<=";
            this.tsmiDateLessOrEqual.Click += new System.EventHandler(this.tsmiDateLessOrEqual_Click);
            // 
            // tsmiDateRange
            // 
            this.tsmiDateRange.Name = "tsmiDateRange";
            this.tsmiDateRange.Size = new System.Drawing.Size(144, 22);
            this.tsmiDateRange.Text = "Date &Range";
            this.tsmiDateRange.Click += new System.EventHandler(this.tsmiDateRange_Click);
            // 
            // tsmiBookmarks1
            // 
            this.tsmiBookmarks1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiBookmark,
            this.tsmiBookmarkPrevious,
            this.tsmiBookmarkNext,
            this.tsmiBookmarkClearAll});
            this.tsmiBookmarks1.Name = "tsmiBookmarks1";
            this.tsmiBookmarks1.Size = new System.Drawing.Size(551, 22);
            this.tsmiBookmarks1.Text = "&Bookmarks";
            // 
            // tsmiBookmark
            // 
            this.tsmiBookmark.Image = global::TelsaRio.Properties.Resources.Bookmark;
            this.tsmiBookmark.Name = "tsmiBookmark";
            this.tsmiBookmark.Size = new System.Drawing.Size(119, 22);
            this.tsmiBookmark.Text = "&Toggle";
            this.tsmiBookmark.Click += new System.EventHandler(this.tsmiBookmark_Click);
            // 
            // tsmiBookmarkPrevious
            // 
            this.tsmiBookmarkPrevious.Image = global::TelsaRio.Properties.Resources.LeftArrow;
            this.tsmiBookmarkPrevious.Name = "tsmiBookmarkPrevious";
            this.tsmiBookmarkPrevious.Size = new System.Drawing.Size(119, 22);
            this.tsmiBookmarkPrevious.Text = "&Previous";
            this.tsmiBookmarkPrevious.Click += new System.EventHandler(this.tsmiBookmarkPrevious_Click);
            // 
            // tsmiBookmarkNext
            // 
            this.tsmiBookmarkNext.Image = global::TelsaRio.Properties.Resources.RightArrow;
            this.tsmiBookmarkNext.Name = "tsmiBookmarkNext";
            this.tsmiBookmarkNext.Size = new System.Drawing.Size(119, 22);
            this.tsmiBookmarkNext.Text = "&Next";
            this.tsmiBookmarkNext.Click += new System.EventHandler(this.tsmiBookmarkNext_Click);
            // 
            // tsmiBookmarkClearAll
            // 
            this.tsmiBookmarkClearAll.Image = global::TelsaRio.Properties.Resources.BookmarkClear;
            this.tsmiBookmarkClearAll.Name = "tsmiBookmarkClearAll";
            this.tsmiBookmarkClearAll.Size = new System.Drawing.Size(119, 22);
            this.tsmiBookmarkClearAll.Text = "Clear &All";
            this.tsmiBookmarkClearAll.Click += new System.EventHandler(this.tsmiBookmarkClearAll_Click);
            // 
            // tsmiCopy
            // 
            this.tsmiCopy.Name = "tsmiCopy";
            this.tsmiCopy.Size = new System.Drawing.Size(551, 22);
            this.tsmiCopy.Text = "&Copy";
            this.tsmiCopy.Click += new System.EventHandler(this.tsmiCopy_Click);
            // 
            // tsmiCopyColumns
            // 
            this.tsmiCopyColumns.Name = "tsmiCopyColumns";
            this.tsmiCopyColumns.Size = new System.Drawing.Size(551, 22);
            this.tsmiCopyColumns.Text = "Copy Co&lumn";
            this.tsmiCopyColumns.Click += new System.EventHandler(this.tsmiCopyColumns_Click);
            // 
            // tsmiProperties
            // 
            this.tsmiProperties.Name = "tsmiProperties";
            this.tsmiProperties.Size = new System.Drawing.Size(551, 22);
            this.tsmiProperties.Text = "Line &Properties";
            this.tsmiProperties.Click += new System.EventHandler(this.tsmiProperties_Click);
            // 
            // tsmiHighlightColumnAll
            // 
            this.tsmiHighlightColumnAll.Name = "tsmiHighlightColumnAll";
            this.tsmiHighlightColumnAll.Size = new System.Drawing.Size(551, 22);
            this.tsmiHighlightColumnAll.Text = "&Highlight Row - Match column text match in any column";
            this.tsmiHighlightColumnAll.Click += new System.EventHandler(this.tsmiHighlightColumnAll_Click);
            // 
            // tsmiHighlightColumnAllForm
            // 
            this.tsmiHighlightColumnAllForm.Name = "tsmiHighlightColumnAllForm";
            this.tsmiHighlightColumnAllForm.Size = new System.Drawing.Size(551, 22);
            this.tsmiHighlightColumnAllForm.Text = "&Highlight Row - Match column text match in any column - and display Highlight Fo" +
                "rm";
            this.tsmiHighlightColumnAllForm.Click += new System.EventHandler(this.tsmiHighlightColumnAllForm_Click);
            // 
            // tsmiHighlightColumnCurrent
            // 
            this.tsmiHighlightColumnCurrent.Name = "tsmiHighlightColumnCurrent";
            this.tsmiHighlightColumnCurrent.Size = new System.Drawing.Size(551, 22);
            this.tsmiHighlightColumnCurrent.Text = "Highlight Row - Match column text match in &current column";
            this.tsmiHighlightColumnCurrent.Click += new System.EventHandler(this.tsmiHighlightColumnCurrent_Click);
            // 
            // tsmiHighlightColumnCurrentForm
            // 
            this.tsmiHighlightColumnCurrentForm.Name = "tsmiHighlightColumnCurrentForm";
            this.tsmiHighlightColumnCurrentForm.Size = new System.Drawing.Size(551, 22);
            this.tsmiHighlightColumnCurrentForm.Text = "Highlight Row - Match column text match in &current column - and display Highlight" +
                " Form";
            this.tsmiHighlightColumnCurrentForm.Click += new System.EventHandler(this.tsmiHighlightColumnCurrentForm_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(548, 6);
            // 
            // tsmiOpenInNotepad
            // 
            this.tsmiOpenInNotepad.Name = "tsmiOpenInNotepad";
            this.tsmiOpenInNotepad.Size = new System.Drawing.Size(551, 22);
            this.tsmiOpenInNotepad.Text = "Open in &Notepad (or default editor)";
            this.tsmiOpenInNotepad.Click += new System.EventHandler(this.tsmiOpenInNotepad_Click);
            // 
            // tsmiOpenContainingFolder
            // 
            this.tsmiOpenContainingFolder.Name = "tsmiOpenContainingFolder";
            this.tsmiOpenContainingFolder.Size = new System.Drawing.Size(551, 22);
            this.tsmiOpenContainingFolder.Text = "&Open Containing Folder";
            this.tsmiOpenContainingFolder.Click += new System.EventHandler(this.tsmiOpenContainingFolder_Click);
            // 
            // tsmiCloseAllButThis
            // 
            this.tsmiCloseAllButThis.Name = "tsmiCloseAllButThis";
            this.tsmiCloseAllButThis.Size = new System.Drawing.Size(551, 22);
            this.tsmiCloseAllButThis.Text = "Close all b&ut this";
            this.tsmiCloseAllButThis.Click += new System.EventHandler(this.tsmiCloseAllButThis_Click);
            // 
            // buttonUpgrade1
            // 
            this.buttonUpgrade1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.buttonUpgrade1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonUpgrade1.Location = new System.Drawing.Point(3, 3);
            this.buttonUpgrade1.Name = "buttonUpgrade1";
            this.buttonUpgrade1.Size = new System.Drawing.Size(268, 28);
            this.buttonUpgrade1.TabIndex = 2;
            this.buttonUpgrade1.Text = "Upgrade TelsaRio© today - to enable disabled features!";
            this.buttonUpgrade1.UseVisualStyleBackColor = true;
            this.buttonUpgrade1.Click += new System.EventHandler(this.buttonUpgrade1_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.buttonUpgrade2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.buttonUpgrade1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(274, 216);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // buttonUpgrade2
            // 
            this.buttonUpgrade2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.buttonUpgrade2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonUpgrade2.Location = new System.Drawing.Point(3, 185);
            this.buttonUpgrade2.Name = "buttonUpgrade2";
            this.buttonUpgrade2.Size = new System.Drawing.Size(268, 28);
            this.buttonUpgrade2.TabIndex = 3;
            this.buttonUpgrade2.Text = "Upgrade TelsaRio© today -  to enable disabled features!";
            this.buttonUpgrade2.UseVisualStyleBackColor = true;
            this.buttonUpgrade2.Click += new System.EventHandler(this.buttonUpgrade2_Click);
            // 
            // LogFileGridCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "LogFileGridCtrl";
            this.Size = new System.Drawing.Size(274, 216);
            this.contextMenuStrip.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ToolStripMenuItem tsmiCloseAllButThis;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem tsmiColumnFilter;
        private System.Windows.Forms.ToolStripMenuItem tsmiDateGreaterOrEqual;
        private System.Windows.Forms.ToolStripMenuItem tsmiDateLessOrEqual;
        private System.Windows.Forms.ToolStripMenuItem tsmiDateRange;
        private System.Windows.Forms.ToolStripMenuItem tsmiBookmarks1;
        private System.Windows.Forms.ToolStripMenuItem tsmiBookmark;
        private System.Windows.Forms.ToolStripMenuItem tsmiBookmarkPrevious;
        private System.Windows.Forms.ToolStripMenuItem tsmiBookmarkNext;
        private System.Windows.Forms.ToolStripMenuItem tsmiBookmarkClearAll;
        private System.Windows.Forms.ToolStripMenuItem tsmiCopy;
        private System.Windows.Forms.ToolStripMenuItem tsmiCopyColumns;
        private System.Windows.Forms.ToolStripMenuItem tsmiProperties;
        private System.Windows.Forms.ToolStripMenuItem tsmiHighlightColumnCurrent;
        private System.Windows.Forms.ToolStripMenuItem tsmiEqual;
        private System.Windows.Forms.ToolStripMenuItem tsmiNotEqual;
        private System.Windows.Forms.ToolStripMenuItem tsmiNotContains;
        private System.Windows.Forms.ToolStripMenuItem tsmiContains;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpenInNotepad;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpenContainingFolder;
        private System.Windows.Forms.ToolStripMenuItem tsmiHighlightColumnAll;
        private System.Windows.Forms.ToolStripMenuItem tsmiHighlightColumnAllForm;
        private System.Windows.Forms.ToolStripMenuItem tsmiHighlightColumnCurrentForm;
        protected System.Windows.Forms.Button buttonUpgrade2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        protected System.Windows.Forms.Button buttonUpgrade1;

    }
}
