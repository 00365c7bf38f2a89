/*
 * Lets the user edit a log file's filters in a dialog. Date bounds use check boxes, date pickers
 * and hour, minute, second and millisecond spinners, and string filters are rows in a grid. The
 * constructor keeps the set returned by CopyFilters. Load fills the grid's combo boxes and three
 * lookup dictionaries that turn displayed text back into enum values and column indexes, then
 * loads that set's filters into the controls. OK clears the set and rebuilds it from the controls
 * through those dictionaries, and GetFilters exposes it afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Bellavex.LogParser;

namespace TelsaRio.UI
{
    public partial class FilterForm : BellavexForm
    {
        /// <summary>
        /// The set this dialog edits. It is only changed in buttonOK_Click, so before OK it still
        /// holds what the constructor received.
        /// </summary>
        private FilterSet _filters = null;
        private LogFile _logFile = null;
        private List<ParserColumn> _displayColumns = null;
        /// <summary>
        /// Maps each Column combo text to a display column index, with "&lt;All Columns&gt;" mapped
        /// to -1. Keys are made unique in Load, so OK can turn a cell's text straight back into an
        /// index.
        /// </summary>
        private Dictionary<string, int> _mapColumns = new Dictionary<string,int>();
        /// <summary>
        /// Filled in Load with the exact strings FilterTypeString returns; OK looks up the Compare
        /// cell's text here, so the two must stay in step.
        /// </summary>
        private Dictionary<string, Filter.CompareTypes> _mapCompare = new Dictionary<string, Filter.CompareTypes>();
        private Dictionary<string, Filter.AndOrTypes> _mapAndOr = new Dictionary<string, Filter.AndOrTypes>();

        public FilterForm(LogFile logFile)
        {
            _logFile = logFile;
            IFilterSet copy = logFile.Filters.CopyFilters();
            // The form adds FilterDate and FilterString objects and enumerates the set as Filter,
            // so any other IFilterSet implementation is rejected here with an exception.
            if (!(copy is FilterSet)) throw new Exception("Bad Filter Type");
            _filters = copy as FilterSet;

            InitializeComponent();
        }

        private void FilterForm_Load(object sender, EventArgs e)
        {
            int i;

            // Positions in this list are the column numbers stored in FilterString.Column and in
            // _mapColumns.
            _displayColumns = _logFile.LogLines.ParserDef.Columns.GetDisplayColumns();

            // Add the and/or types
            DataGridViewComboBoxColumn tempAndOr = dataGridView1.Columns["AndOr"] as DataGridViewComboBoxColumn;
            // Each text is added to the combo items and to the map from the same call, so every
            // choice the user can pick has a key for OK to find.
            tempAndOr.Items.Add(FilterTypeString(Filter.AndOrTypes.And)); _mapAndOr.Add(FilterTypeString(Filter.AndOrTypes.And), Filter.AndOrTypes.And);
            tempAndOr.Items.Add(FilterTypeString(Filter.AndOrTypes.Or)); _mapAndOr.Add(FilterTypeString(Filter.AndOrTypes.Or), Filter.AndOrTypes.Or);

            // Add the compare types
            DataGridViewComboBoxColumn tempCompare = dataGridView1.Columns["Compare"] as DataGridViewComboBoxColumn;
            tempCompare.Items.Add(FilterTypeString(Filter.CompareTypes.Equal)); _mapCompare.Add(FilterTypeString(Filter.CompareTypes.Equal), Filter.CompareTypes.Equal);
            tempCompare.Items.Add(FilterTypeString(Filter.CompareTypes.NotEqual)); _mapCompare.Add(FilterTypeString(Filter.CompareTypes.NotEqual), Filter.CompareTypes.NotEqual);
            tempCompare.Items.Add(FilterTypeString(Filter.CompareTypes.Contains)); _mapCompare.Add(FilterTypeString(Filter.CompareTypes.Contains), Filter.CompareTypes.Contains);
            tempCompare.Items.Add(FilterTypeString(Filter.CompareTypes.NotContains)); _mapCompare.Add(FilterTypeString(Filter.CompareTypes.NotContains), Filter.CompareTypes.NotContains);

            dateTimePickerOnOrBefore.Enabled = false;
            dateTimePickerOnOrAfter.Enabled = false;
            // Disables every time spinner as well, since both check boxes start unchecked.
            EnableDisableControls();

            // Add the column names, and map them
            DataGridViewComboBoxColumn tempColumn = dataGridView1.Columns["Column"] as DataGridViewComboBoxColumn;
            // -1 marks a filter that applies to all columns.
            tempColumn.Items.Add("<All Columns>"); _mapColumns.Add("<All Columns>", -1);

            for (i = 0; i < _displayColumns.Count; i++)
            {
                string val = "";
                string disp = _displayColumns[i].DisplayName;
                // A column without a display name gets a position-based name, e.g. index 2 becomes
                // "Column 3".
                if (string.IsNullOrEmpty(disp)) disp = "Column " + ((i + 1).ToString());
                val = disp;
                // Duplicate names get a number starting at 2: three columns named "Level" become
                // "Level", "Level2" and "Level3".
                int count = 2;
                while (_mapColumns.ContainsKey(val))
                {
                    val = disp + count.ToString();
                    count++;
                }
                tempColumn.Items.Add(val); _mapColumns.Add(val, i);
            }

            // Date controls are filled first. Then all And rows are added ahead of all Or rows,
            // whatever their order in the set.
            AddDateFilters();
            AddListFilters(Filter.AndOrTypes.And);
            AddListFilters(Filter.AndOrTypes.Or);
        }

        /// <summary>
        /// Turns a column index back into its combo text. The loop over _mapColumns picks up any
        /// numbered name that Load gave a duplicate, so the text matches an item in the Column
        /// combo.
        /// </summary>
        private string ColumnString(int column)
        {
            string val = "";
            if (column != -1)
            {
                val = column < _displayColumns.Count ? _displayColumns[column].DisplayName : "";
                if (string.IsNullOrEmpty(val)) val = "Column " + ((column + 1).ToString());
                // a name that several columns share is listed with a number for the later ones
                foreach (var mapped in _mapColumns)
                    if (mapped.Value == column) val = mapped.Key;
            }
            else val = "<All Columns>";
            return val;
        }

        /// <summary>
        /// These texts are both the Compare combo items and the _mapCompare keys; values outside
        /// the four cases give "Unknown".
        /// </summary>
        private string FilterTypeString(Filter.CompareTypes compare)
        {
            string ret = "";

            switch (compare)
            {
                case Filter.CompareTypes.Equal:
                    ret = "Equal";
                    break;

                case Filter.CompareTypes.NotEqual:
                    ret = "Not Equal";
                    break;

                case Filter.CompareTypes.Contains:
                    ret = "Contains";
                    break;

                case Filter.CompareTypes.NotContains:
                    ret = "Not Contains";
                    break;

                default:
                    ret = "Unknown";
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Same role for the AndOr combo and _mapAndOr; anything but And or Or gives "Unknown".
        /// </summary>
        private string FilterTypeString(Filter.AndOrTypes andOr)
        {
            string ret = "";

            switch (andOr)
            {
                case Filter.AndOrTypes.And:
                    ret = "And";
                    break;

                case Filter.AndOrTypes.Or:
                    ret = "Or";
                    break;

                default:
                    ret = "Unknown";
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Adds one grid row per FilterString whose join matches andOr. Rows.Add(1) returns the new
        /// row's index, which sits above the grid's blank entry row.
        /// </summary>
        private void AddListFilters(Filter.AndOrTypes andOr)
        {
            foreach (Filter f in _filters)
            {
                if ((f is FilterString) && (f.AndOr == andOr))
                {
                    FilterString fs = f as FilterString;
                    int newIdx = dataGridView1.Rows.Add(1);
                    dataGridView1.Rows[newIdx].Cells["AndOr"].Value = FilterTypeString(f.AndOr);
                    dataGridView1.Rows[newIdx].Cells["Compare"].Value = FilterTypeString(f.Compare);
                    dataGridView1.Rows[newIdx].Cells["Column"].Value = ColumnString(fs.Column);
                    // The grid shows "compare case", which is the inverse of the filter's
                    // IgnoreCase.
                    dataGridView1.Rows[newIdx].Cells["CompareCase"].Value = !fs.IgnoreCase;
                    dataGridView1.Rows[newIdx].Cells["Value"].Value = fs.Value;
                    newIdx++;
                }
            }
        }

        /// <summary>
        /// A FilterDate with GreaterOrEqual fills the On or After controls, otherwise the On or
        /// Before ones. If several share a direction, the last one in the set wins.
        /// </summary>
        private void AddDateFilters()
        {
            foreach (Filter f in _filters)
            {
                if (f is FilterDate)
                {
                    FilterDate fd = f as FilterDate;
                    if (fd.GreaterOrEqual)
                    {
                        // Setting Checked raises CheckedChanged. If the parser has no date/time or
                        // time column, that handler shows its message and unchecks the box again.
                        checkBoxOnOrAfter.Enabled = true; checkBoxOnOrAfter.Checked = true;
                        // The picker gets the full DateTime but shows only the date; the time
                        // parts go to the spinners below.
                        dateTimePickerOnOrAfter.Value = fd.DateTime;
                        numericUpDownOnOrAfterHours.Value = fd.DateTime.Hour;
                        numericUpDownOnOrAfterMins.Value = fd.DateTime.Minute;
                        numericUpDownOnOrAfterSecs.Value = fd.DateTime.Second;
                        numericUpDownOnOrAfterMSecs.Value = fd.DateTime.Millisecond;
                    }
                    else
                    {
                        checkBoxOnOrBefore.Enabled = true; checkBoxOnOrBefore.Checked = true;
                        dateTimePickerOnOrBefore.Value = fd.DateTime;
                        numericUpDownOnOrBeforeHours.Value = fd.DateTime.Hour;
                        numericUpDownOnOrBeforeMins.Value = fd.DateTime.Minute;
                        numericUpDownOnOrBeforeSecs.Value = fd.DateTime.Second;
                        numericUpDownOnOrBeforeMSecs.Value = fd.DateTime.Millisecond;
                    }
                }
            }

            EnableDisableControls();
        }

        /// <summary>
        /// Reflects the controls only after OK has rebuilt the set.
        /// </summary>
        public FilterSet GetFilters { get { return _filters; } }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            // Clear the highlighted rows from the list
            foreach (DataGridViewRow dr in dataGridView1.SelectedRows)
            {
                // The last grid row is the blank entry row, so only indexes up to Count - 2 are
                // real. With three filters, Count is 4 and rows 0 to 2 can be removed.
                if (dr.Index <= dataGridView1.Rows.Count - 2) dataGridView1.Rows.Remove(dr);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The set is rebuilt from scratch, so only what the controls show now ends up in it.
            _filters.Clear();

            // Date bounds are only saved when the parser has a date/time or a time column;
            // otherwise checked boxes are ignored here.
            if (!((_logFile.LogLines.ParserDef.DateTimeColumnIndex == -1) && (_logFile.LogLines.ParserDef.TimeColumnIndex == -1)))
            {
                if (checkBoxOnOrAfter.Checked)
                {
                    DateTime date = dateTimePickerOnOrAfter.Value;
                    // Only the picker's date is kept; the time comes from the spinners. For
                    // example, 13, 5, 0 and 250 give 13:05:00.250. The spinner maxima of 23, 59,
                    // 59 and 999 keep these arguments in range.
                    DateTime value = new DateTime(date.Year, date.Month, date.Day,
                        (int)numericUpDownOnOrAfterHours.Value,
                        (int)numericUpDownOnOrAfterMins.Value,
                        (int)numericUpDownOnOrAfterSecs.Value,
                        (int)numericUpDownOnOrAfterMSecs.Value);
                    // true marks the lower bound, matching the GreaterOrEqual test in
                    // AddDateFilters.
                    _filters.Add(new FilterDate(value, true));
                }

                if (checkBoxOnOrBefore.Checked)
                {
                    DateTime date = dateTimePickerOnOrBefore.Value;
                    DateTime value = new DateTime(date.Year, date.Month, date.Day,
                        (int)numericUpDownOnOrBeforeHours.Value,
                        (int)numericUpDownOnOrBeforeMins.Value,
                        (int)numericUpDownOnOrBeforeSecs.Value,
                        (int)numericUpDownOnOrBeforeMSecs.Value);
                    _filters.Add(new FilterDate(value, false));
                }
            }

            foreach (DataGridViewRow dr in dataGridView1.Rows)
            {
                if (dr.Index >= (dataGridView1.Rows.Count - 1)) break;   // Skip the blank last row.

                string compareMethod = dr.Cells["Compare"].FormattedValue as string;
                string andOr = dr.Cells["AndOr"].FormattedValue as string;
                string colName = dr.Cells["Column"].FormattedValue as string;
                bool caseCompare = Convert.ToBoolean(dr.Cells["CompareCase"].FormattedValue);
                string compareValue = dr.Cells["Value"].FormattedValue as string;

                // Rows missing a join, column or compare choice are skipped without a message. An
                // empty Value is still saved.
                if ((andOr != null) && (colName != null) && (compareMethod != null))
                {
                    // These indexers throw if the text is not a key added in Load, so cell texts
                    // must come from the combo items.
                    Filter.CompareTypes compare = _mapCompare[compareMethod];
                    Filter.AndOrTypes join = _mapAndOr[andOr];
                    // The check box means "compare case", so IgnoreCase is its inverse.
                    Filter f = new FilterString(_mapColumns[colName], compareValue, compare, join, !caseCompare);
                    _filters.Add(f);
                }
            }

            // The result is set before Close, so the caller sees OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void dataGridView1_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            // Update the "New" row - actually, for whatever reason, it don't update, so I'm updating it with the
            // last row on my own. The row being added is the current cell's (.NET passes the blank row below it,
            // Mono may pass the row itself); only its empty cells are filled, what the user chose stays.
            int fromIdx = dataGridView1.CurrentCell.RowIndex;
            // For a row below the first, each empty cell copies the formatted value of the row
            // above, so a new filter starts with the previous row's choices.
            if (fromIdx >= 1)
            {
                int toIdx = fromIdx - 1;
                for (int i = 0; i < dataGridView1.Rows[0].Cells.Count; i++)
                {
                    SetIfEmpty(dataGridView1.Rows[fromIdx].Cells[i], dataGridView1.Rows[toIdx].Cells[i].FormattedValue);
                }
            }
            else if (fromIdx == 0)
            {
                // The first row gets defaults instead: And, Contains, all columns, case ignored.
                SetIfEmpty(dataGridView1.Rows[0].Cells["AndOr"], "And");
                SetIfEmpty(dataGridView1.Rows[0].Cells["Compare"], "Contains");
                SetIfEmpty(dataGridView1.Rows[0].Cells["Column"], "<All Columns>");
                SetIfEmpty(dataGridView1.Rows[0].Cells["CompareCase"], false);
            }
        }

        /// <summary>
        /// Only a null Value counts as empty; an empty string or false is left as it is.
        /// </summary>
        private static void SetIfEmpty(DataGridViewCell cell, object value)
        {
            if (cell.Value == null)
            {
                cell.Value = value;
            }
        }

        /// <summary>
        /// Only the controls are cleared; _filters keeps its contents until OK rebuilds it.
        /// Unchecking the boxes raises CheckedChanged, which disables the date inputs.
        /// </summary>
        private void buttonClearAll_Click(object sender, EventArgs e)
        {
            dataGridView1.Rows.Clear();
            checkBoxOnOrAfter.Checked = false;
            checkBoxOnOrBefore.Checked = false;
        }

        private void checkBoxOnOrAfter_CheckedChanged(object sender, EventArgs e)
        {
            // Checking is refused without a date/time or time column. Resetting Checked re-enters
            // this handler with the box unchecked, so EnableDisableControls runs twice,
            // harmlessly.
            if ((checkBoxOnOrAfter.Checked) && 
                (_logFile.LogLines.ParserDef.DateTimeColumnIndex == -1) && (_logFile.LogLines.ParserDef.TimeColumnIndex == -1))
            {
                MessageBox.Show("Date filters are not available until you set your Log File Parser to have a date/time or a time column!",
                    "TelsaRio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                checkBoxOnOrAfter.Checked = false;
            }
            EnableDisableControls();
        }

        private void checkBoxOnOrBefore_CheckedChanged(object sender, EventArgs e)
        {
            if ((checkBoxOnOrBefore.Checked) && 
                (_logFile.LogLines.ParserDef.DateTimeColumnIndex == -1) && (_logFile.LogLines.ParserDef.TimeColumnIndex == -1))
            {
                MessageBox.Show("Date filters are not available until you set your Log File Parser to have a date/time or a time column!",
                    "TelsaRio", MessageBoxButtons.OK, MessageBoxIcon.Information);
                checkBoxOnOrBefore.Checked = false;
            }
            EnableDisableControls();
        }

        /// <summary>
        /// Each date picker and its four spinners follow their own check box.
        /// </summary>
        private void EnableDisableControls()
        {
            dateTimePickerOnOrAfter.Enabled = checkBoxOnOrAfter.Checked;
            numericUpDownOnOrAfterHours.Enabled = checkBoxOnOrAfter.Checked;
            numericUpDownOnOrAfterMins.Enabled = checkBoxOnOrAfter.Checked;
            numericUpDownOnOrAfterSecs.Enabled = checkBoxOnOrAfter.Checked;
            numericUpDownOnOrAfterMSecs.Enabled = checkBoxOnOrAfter.Checked;
            dateTimePickerOnOrBefore.Enabled = checkBoxOnOrBefore.Checked;
            numericUpDownOnOrBeforeHours.Enabled = checkBoxOnOrBefore.Checked;
            numericUpDownOnOrBeforeMins.Enabled = checkBoxOnOrBefore.Checked;
            numericUpDownOnOrBeforeSecs.Enabled = checkBoxOnOrBefore.Checked;
            numericUpDownOnOrBeforeMSecs.Enabled = checkBoxOnOrBefore.Checked;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // _filters is only rebuilt in OK, so after Cancel it still holds the filters it was
            // constructed with.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Process.Start hands the address to the system's default handler, which usually opens
            // a browser.
            System.Diagnostics.Process.Start("http://www.logviewer-help.example/index.php/help/filters/creatingfilters");
        }
    }
}
