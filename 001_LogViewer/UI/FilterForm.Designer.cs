namespace TelsaRio.UI
{
    partial class FilterForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterForm));
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Compare = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CompareCase = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.AndOr = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Dummy = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.checkBoxOnOrAfter = new System.Windows.Forms.CheckBox();
            this.dateTimePickerOnOrBefore = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerOnOrAfter = new System.Windows.Forms.DateTimePicker();
            this.checkBoxOnOrBefore = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonClearAll = new System.Windows.Forms.Button();
            this.numericUpDownOnOrAfterHours = new BellavexNumericUpDown();
            this.numericUpDownOnOrAfterMins = new BellavexNumericUpDown();
            this.numericUpDownOnOrAfterSecs = new BellavexNumericUpDown();
            this.numericUpDownOnOrAfterMSecs = new BellavexNumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.numericUpDownOnOrBeforeMSecs = new BellavexNumericUpDown();
            this.numericUpDownOnOrBeforeSecs = new BellavexNumericUpDown();
            this.numericUpDownOnOrBeforeMins = new BellavexNumericUpDown();
            this.numericUpDownOnOrBeforeHours = new BellavexNumericUpDown();
            this.btnHelp = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOnOrAfterHours)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOnOrAfterMins)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOnOrAfterSecs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOnOrAfterMSecs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOnOrBeforeMSecs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOnOrBeforeSecs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOnOrBeforeMins)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOnOrBeforeHours)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonClear
            // 
            this.buttonClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClear.Location = new System.Drawing.Point(326, 353);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(75, 23);
            this.buttonClear.TabIndex = 3;
            this.buttonClear.Text = "&Clear";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(407, 353);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(488, 353);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(76, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column,
            this.Compare,
            this.Value,
            this.CompareCase,
            this.AndOr,
            this.Dummy});
            this.dataGridView1.Location = new System.Drawing.Point(25, 99);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(620, 247);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dataGridView1_UserAddedRow);
            // 
            // Column
            // 
            this.Column.HeaderText = "Column";
            this.Column.Name = "Column";
            this.Column.Width = 120;
            // 
            // Compare
            // 
            this.Compare.HeaderText = "Compare";
            this.Compare.Name = "Compare";
            // 
            // Value
            // 
            this.Value.HeaderText = "Value";
            this.Value.Name = "Value";
            this.Value.Width = 250;
            // 
            // CompareCase
            // 
            this.CompareCase.HeaderText = "Compare Case";
            this.CompareCase.Name = "CompareCase";
            this.CompareCase.Width = 50;
            // 
            // AndOr
            // 
            this.AndOr.HeaderText = "AndOr";
            this.AndOr.Name = "AndOr";
            this.AndOr.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.AndOr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.AndOr.Width = 50;
            // 
            // Dummy
            // 
            this.Dummy.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Dummy.HeaderText = "";
            this.Dummy.Name = "Dummy";
            // 
            // checkBoxOnOrAfter
            // 
            this.checkBoxOnOrAfter.AutoSize = true;
            this.checkBoxOnOrAfter.Location = new System.Drawing.Point(25, 30);
            this.checkBoxOnOrAfter.Name = "checkBoxOnOrAfter";
            this.checkBoxOnOrAfter.Size = new System.Drawing.Size(77, 17);
            this.checkBoxOnOrAfter.TabIndex = 8;
            this.checkBoxOnOrAfter.Text = "On or &After";
            this.checkBoxOnOrAfter.UseVisualStyleBackColor = true;
            this.checkBoxOnOrAfter.CheckedChanged += new System.EventHandler(this.checkBoxOnOrAfter_CheckedChanged);
            // 
            // dateTimePickerOnOrBefore
            // 
            this.dateTimePickerOnOrBefore.CustomFormat = "MM/dd/yyyy";
            this.dateTimePickerOnOrBefore.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerOnOrBefore.Location = new System.Drawing.Point(129, 56);
            this.dateTimePickerOnOrBefore.Name = "dateTimePickerOnOrBefore";
            this.dateTimePickerOnOrBefore.Size = new System.Drawing.Size(102, 20);
            this.dateTimePickerOnOrBefore.TabIndex = 19;
            // 
            // dateTimePickerOnOrAfter
            // 
            this.dateTimePickerOnOrAfter.CustomFormat = "MM/dd/yyyy";
            this.dateTimePickerOnOrAfter.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerOnOrAfter.Location = new System.Drawing.Point(129, 29);
            this.dateTimePickerOnOrAfter.Name = "dateTimePickerOnOrAfter";
            this.dateTimePickerOnOrAfter.Size = new System.Drawing.Size(102, 20);
            this.dateTimePickerOnOrAfter.TabIndex = 9;
            // 
            // checkBoxOnOrBefore
            // 
            this.checkBoxOnOrBefore.AutoSize = true;
            this.checkBoxOnOrBefore.Location = new System.Drawing.Point(25, 56);
            this.checkBoxOnOrBefore.Name = "checkBoxOnOrBefore";
            this.checkBoxOnOrBefore.Size = new System.Drawing.Size(86, 17);
            this.checkBoxOnOrBefore.TabIndex = 18;
            this.checkBoxOnOrBefore.Text = "On or &Before";
            this.checkBoxOnOrBefore.UseVisualStyleBackColor = true;
            this.checkBoxOnOrBefore.CheckedChanged += new System.EventHandler(this.checkBoxOnOrBefore_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Date Filter:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 83);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(520, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "String &Filters: (Or filters are all or\'ed together and then and\'ed with all other and filters, the order doesn\'t matter)";
            // 
            // buttonClearAll
            // 
            this.buttonClearAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClearAll.Location = new System.Drawing.Point(245, 353);
            this.buttonClearAll.Name = "buttonClearAll";
            this.buttonClearAll.Size = new System.Drawing.Size(75, 23);
            this.buttonClearAll.TabIndex = 2;
            this.buttonClearAll.Text = "Clear &All";
            this.buttonClearAll.UseVisualStyleBackColor = true;
            this.buttonClearAll.Click += new System.EventHandler(this.buttonClearAll_Click);
            // 
            // numericUpDownOnOrAfterHours
            // 
            this.numericUpDownOnOrAfterHours.Location = new System.Drawing.Point(241, 29);
            this.numericUpDownOnOrAfterHours.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.numericUpDownOnOrAfterHours.Name = "numericUpDownOnOrAfterHours";
            this.numericUpDownOnOrAfterHours.Size = new System.Drawing.Size(39, 20);
            this.numericUpDownOnOrAfterHours.TabIndex = 11;
            // 
            // numericUpDownOnOrAfterMins
            // 
            this.numericUpDownOnOrAfterMins.Location = new System.Drawing.Point(286, 29);
            this.numericUpDownOnOrAfterMins.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numericUpDownOnOrAfterMins.Name = "numericUpDownOnOrAfterMins";
            this.numericUpDownOnOrAfterMins.Size = new System.Drawing.Size(39, 20);
            this.numericUpDownOnOrAfterMins.TabIndex = 13;
            // 
            // numericUpDownOnOrAfterSecs
            // 
            this.numericUpDownOnOrAfterSecs.Location = new System.Drawing.Point(331, 29);
            this.numericUpDownOnOrAfterSecs.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numericUpDownOnOrAfterSecs.Name = "numericUpDownOnOrAfterSecs";
            this.numericUpDownOnOrAfterSecs.Size = new System.Drawing.Size(39, 20);
            this.numericUpDownOnOrAfterSecs.TabIndex = 15;
            // 
            // numericUpDownOnOrAfterMSecs
            // 
            this.numericUpDownOnOrAfterMSecs.Location = new System.Drawing.Point(376, 29);
            this.numericUpDownOnOrAfterMSecs.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDownOnOrAfterMSecs.Name = "numericUpDownOnOrAfterMSecs";
            this.numericUpDownOnOrAfterMSecs.Size = new System.Drawing.Size(47, 20);
            this.numericUpDownOnOrAfterMSecs.TabIndex = 17;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(239, 13);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Hours";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(283, 13);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "Mins";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(328, 13);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(31, 13);
            this.label5.TabIndex = 14;
            this.label5.Text = "Secs";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(373, 13);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(48, 13);
            this.label6.TabIndex = 16;
            this.label6.Text = "MilliSecs";
            // 
            // numericUpDownOnOrBeforeMSecs
            // 
            this.numericUpDownOnOrBeforeMSecs.Location = new System.Drawing.Point(376, 55);
            this.numericUpDownOnOrBeforeMSecs.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDownOnOrBeforeMSecs.Name = "numericUpDownOnOrBeforeMSecs";
            this.numericUpDownOnOrBeforeMSecs.Size = new System.Drawing.Size(47, 20);
            this.numericUpDownOnOrBeforeMSecs.TabIndex = 23;
            // 
            // numericUpDownOnOrBeforeSecs
            // 
            this.numericUpDownOnOrBeforeSecs.Location = new System.Drawing.Point(331, 55);
            this.numericUpDownOnOrBeforeSecs.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numericUpDownOnOrBeforeSecs.Name = "numericUpDownOnOrBeforeSecs";
            this.numericUpDownOnOrBeforeSecs.Size = new System.Drawing.Size(39, 20);
            this.numericUpDownOnOrBeforeSecs.TabIndex = 22;
            // 
            // numericUpDownOnOrBeforeMins
            // 
            this.numericUpDownOnOrBeforeMins.Location = new System.Drawing.Point(286, 55);
            this.numericUpDownOnOrBeforeMins.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numericUpDownOnOrBeforeMins.Name = "numericUpDownOnOrBeforeMins";
            this.numericUpDownOnOrBeforeMins.Size = new System.Drawing.Size(39, 20);
            this.numericUpDownOnOrBeforeMins.TabIndex = 21;
            // 
            // numericUpDownOnOrBeforeHours
            // 
            this.numericUpDownOnOrBeforeHours.Location = new System.Drawing.Point(241, 55);
            this.numericUpDownOnOrBeforeHours.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.numericUpDownOnOrBeforeHours.Name = "numericUpDownOnOrBeforeHours";
            this.numericUpDownOnOrBeforeHours.Size = new System.Drawing.Size(39, 20);
            this.numericUpDownOnOrBeforeHours.TabIndex = 20;
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Image = global::TelsaRio.Properties.Resources.Help;
            this.btnHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnHelp.Location = new System.Drawing.Point(568, 353);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 6;
            this.btnHelp.Text = "&Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // FilterForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(655, 388);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.numericUpDownOnOrBeforeMSecs);
            this.Controls.Add(this.numericUpDownOnOrBeforeSecs);
            this.Controls.Add(this.numericUpDownOnOrBeforeMins);
            this.Controls.Add(this.numericUpDownOnOrBeforeHours);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.numericUpDownOnOrAfterMSecs);
            this.Controls.Add(this.numericUpDownOnOrAfterSecs);
            this.Controls.Add(this.numericUpDownOnOrAfterMins);
            this.Controls.Add(this.numericUpDownOnOrAfterHours);
            this.Controls.Add(this.buttonClearAll);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dateTimePickerOnOrAfter);
            this.Controls.Add(this.checkBoxOnOrBefore);
            this.Controls.Add(this.dateTimePickerOnOrBefore);
            this.Controls.Add(this.checkBoxOnOrAfter);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonClear);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(671, 284);
            this.Name = "FilterForm";
            this.ShowInTaskbar = false;
            this.Text = "Filter";
            this.Load += new System.EventHandler(this.FilterForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOnOrAfterHours)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOnOrAfterMins)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOnOrAfterSecs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOnOrAfterMSecs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOnOrBeforeMSecs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOnOrBeforeSecs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOnOrBeforeMins)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOnOrBeforeHours)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.CheckBox checkBoxOnOrAfter;
        private System.Windows.Forms.DateTimePicker dateTimePickerOnOrBefore;
        private System.Windows.Forms.DateTimePicker dateTimePickerOnOrAfter;
        private System.Windows.Forms.CheckBox checkBoxOnOrBefore;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonClearAll;
        private BellavexNumericUpDown numericUpDownOnOrAfterHours;
        private BellavexNumericUpDown numericUpDownOnOrAfterMins;
        private BellavexNumericUpDown numericUpDownOnOrAfterSecs;
        private BellavexNumericUpDown numericUpDownOnOrAfterMSecs;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private BellavexNumericUpDown numericUpDownOnOrBeforeMSecs;
        private BellavexNumericUpDown numericUpDownOnOrBeforeSecs;
        private BellavexNumericUpDown numericUpDownOnOrBeforeMins;
        private BellavexNumericUpDown numericUpDownOnOrBeforeHours;
        private System.Windows.Forms.DataGridViewComboBoxColumn Column;
        private System.Windows.Forms.DataGridViewComboBoxColumn Compare;
        private System.Windows.Forms.DataGridViewTextBoxColumn Value;
        private System.Windows.Forms.DataGridViewCheckBoxColumn CompareCase;
        private System.Windows.Forms.DataGridViewComboBoxColumn AndOr;
        private System.Windows.Forms.DataGridViewTextBoxColumn Dummy;
        private System.Windows.Forms.Button btnHelp;
    }
}
