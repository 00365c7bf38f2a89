/*
 * Provides the wizard's three pages, which all edit the same ParserDefinition and talk back to the
 * wizard through its ParserType, SampleLine and Message. The name page stores the chosen type only
 * on the wizard. The columns page applies that type to the definition when shown or validated,
 * then edits either the pattern or the separators and columns. The formats page copies three
 * format strings. Each ValidateData writes its controls into the definition and can return false,
 * with a message, to hold the user on that page.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Bellavex.LogParser;

namespace TelsaRio.UI
{
    /// <summary>
    /// Wizard page 1: the parser's name and type.
    /// </summary>
    public class ParserPageName : ParserPageBase
    {
        /// <summary>
        /// Positions here match the combo items added in the constructor, so
        /// comboBoxType.SelectedIndex and Types[index] map in both directions; the two lists must
        /// keep the same order.
        /// </summary>
        private static readonly ParserDefinition.ParserTypes[] Types =
            { ParserDefinition.ParserTypes.Separator, ParserDefinition.ParserTypes.NLog, ParserDefinition.ParserTypes.Log4JLog4Net };

        private readonly TextBox textBoxName = new TextBox { Name = "textBoxName", Location = new Point(12, 30), Width = 300 };
        private readonly ComboBox comboBoxType = new ComboBox { Name = "comboBoxType", Location = new Point(12, 80), Width = 300, DropDownStyle = ComboBoxStyle.DropDownList };

        public ParserPageName(ParserWizard parent, ParserDefinition parserDef)
            : base(parent, parserDef)
        {
            Controls.Add(new Label { Text = "Name of the parser:", Location = new Point(12, 10), AutoSize = true });
            Controls.Add(textBoxName);
            Controls.Add(new Label { Text = "Type of log file:", Location = new Point(12, 60), AutoSize = true });
            Controls.Add(comboBoxType);
            Controls.Add(new Label { Text = "Line of the log file:\n" + parent.SampleLine, Location = new Point(12, 120), Size = new Size(530, 60) });
            comboBoxType.Items.AddRange(new object[] { "Separated columns", "NLog layout pattern", "log4j / log4net conversion pattern" });
            textBoxName.Text = parserDef.ParserName;
            comboBoxType.SelectedIndex = System.Array.IndexOf(Types, parserDef.ParserType);
        }

        public override bool ValidateData()
        {
            // The trimmed name is written before the check. A name that is empty after trimming,
            // such as '   ', or equal to ParserDefinitions.EmptyParserName is refused.
            _parserDef.ParserName = textBoxName.Text.Trim();
            _parent.ParserType = Types[comboBoxType.SelectedIndex];
            if (_parserDef.ParserName.Length == 0 || _parserDef.ParserName == ParserDefinitions.EmptyParserName)
            {
                _parent.Message = "Enter a name for your parser.";
                return false;
            }
            return true;
        }

        public override bool NextPage()
        {
            // Next moves on only when the name passes.
            return ValidateData();
        }

        public override void DisplayError()
        {
            textBoxName.Focus();
        }
    }

    /// <summary>
    /// Wizard page 2: the pattern of a pattern parser, or the separators and the columns of a separator parser.
    /// </summary>
    public class ParserPageColumns : ParserPageBase
    {
        private readonly TextBox textBoxPattern = new TextBox { Name = "textBoxPattern", Location = new Point(12, 30), Width = 530 };
        private readonly TextBox textBoxSeparators = new TextBox { Name = "textBoxSeparators", Location = new Point(12, 30), Width = 100 };
        private readonly CheckBox checkBoxQuoted = new CheckBox { Name = "checkBoxQuoted", Text = "Quoted strings", Location = new Point(130, 30), AutoSize = true };
        private readonly DataGridView gridColumns = new DataGridView
        {
            Name = "gridColumns", Location = new Point(12, 60), Size = new Size(530, 230),
            AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false
        };
        private readonly Label labelInput = new Label { Location = new Point(12, 10), AutoSize = true };

        public ParserPageColumns(ParserWizard parent, ParserDefinition parserDef)
            : base(parent, parserDef)
        {
            var type = new DataGridViewComboBoxColumn { Name = "Type", HeaderText = "Type", Width = 120 };
            type.Items.AddRange(new[] { ParserColumn.ColumnTypes.Text, ParserColumn.ColumnTypes.DateTime, ParserColumn.ColumnTypes.Date,
                ParserColumn.ColumnTypes.Time, ParserColumn.ColumnTypes.Severity, ParserColumn.ColumnTypes.Message, ParserColumn.ColumnTypes.StackTrace }
                .Select(t => t.ToString()).ToArray());
            gridColumns.Columns.Add("Name", "Name");
            gridColumns.Columns.Add(type);
            gridColumns.Columns.Add(new DataGridViewTextBoxColumn { Name = "Sample", HeaderText = "Line", ReadOnly = true, Width = 250 });
            Controls.AddRange(new Control[] { labelInput, textBoxPattern, textBoxSeparators, checkBoxQuoted, gridColumns });
            textBoxSeparators.TextChanged += (sender, e) => SetSeparators();
            checkBoxQuoted.CheckedChanged += (sender, e) => SetSeparators();
        }

        private bool IsSeparator
        {
            // Reads the wizard's type, not the definition's, so the page follows the first page's
            // choice before LastPage has applied it.
            get { return _parent.ParserType == ParserDefinition.ParserTypes.Separator; }
        }

        private ParserColumnsSeparator SeparatorColumns
        {
            // Used only on the separator path, after the Separator type has been applied to the
            // definition.
            get { return (ParserColumnsSeparator)_parserDef.Columns; }
        }

        /// <summary>Shows the page for the chosen type.</summary>
        public override bool LastPage()
        {
            textBoxPattern.Visible = !IsSeparator;
            textBoxSeparators.Visible = checkBoxQuoted.Visible = gridColumns.Visible = IsSeparator;
            labelInput.Text = IsSeparator ? "Column separators (\\t for a tab):" : "Pattern of the log file's lines:";
            // A type change also clears the pattern, so a pattern written for another type is not
            // kept and the pattern box shows empty.
            if (_parserDef.ParserType != _parent.ParserType)
            {
                _parserDef.ParserType = _parent.ParserType;
                _parserDef.PatternString = string.Empty;
            }
            if (IsSeparator)
            {
                // The sample line is set as input before the columns are listed, so each row's
                // Line cell shows that column's ColumnValue for the sample.
                SeparatorColumns.Input = _parent.SampleLine;
                // A tab is shown as the two characters \t and turned back into a tab in
                // SetSeparators: a tab followed by ; displays as \t;.
                textBoxSeparators.Text = (SeparatorColumns.Separators ?? string.Empty).Replace("\t", "\\t");
                checkBoxQuoted.Checked = SeparatorColumns.QuotedStrings;
                FillColumns();
            }
            else
            {
                textBoxPattern.Text = _parserDef.PatternString;
            }
            return true;
        }

        private void SetSeparators()
        {
            var separators = textBoxSeparators.Text.Replace("\\t", "\t");
            // Setting the text box and check box in LastPage raises these events too. When nothing
            // differs from the stored separators and flag, the columns are not split again.
            if (separators != SeparatorColumns.Separators || checkBoxQuoted.Checked != SeparatorColumns.QuotedStrings)
            {
                SeparatorColumns.Input = _parent.SampleLine;
                SeparatorColumns.SetSeparators(separators, string.Empty, string.Empty, checkBoxQuoted.Checked);
                FillColumns();
            }
        }

        private void FillColumns()
        {
            gridColumns.Rows.Clear();
            // One grid row per parser column, in the same order, which ValidateData relies on to
            // write rows back by index.
            foreach (var column in _parserDef.Columns.Columns)
            {
                gridColumns.Rows.Add(column.DisplayName, column.ColumnType.ToString(), column.ColumnValue);
            }
        }

        public override bool ValidateData()
        {
            // Finish can validate this page without it having been shown since the type changed on
            // page 1, so the type is applied here first.
            if (_parserDef.ParserType != _parent.ParserType)
            {
                LastPage();
            }
            if (IsSeparator)
            {
                var columns = _parserDef.Columns.Columns;
                // Only the first min(columns, rows) entries are written back, and an empty name
                // cell becomes an empty string.
                for (int i = 0; i < columns.Count && i < gridColumns.Rows.Count; i++)
                {
                    columns[i].DisplayName = gridColumns.Rows[i].Cells["Name"].Value as string ?? string.Empty;
                    // The Type cell holds one of the enum names added to the combo column, so
                    // Enum.Parse turns it back into the ColumnType.
                    columns[i].ColumnType = (ParserColumn.ColumnTypes)System.Enum.Parse(typeof(ParserColumn.ColumnTypes), (string)gridColumns.Rows[i].Cells["Type"].Value);
                }
                _parserDef.SetColumnInfo();
                return true;
            }
            if (textBoxPattern.Text.Trim().Length == 0)
            {
                _parent.Message = "Enter the pattern of your log file's lines.";
                return false;
            }
            // SetParser runs only when the pattern text differs from the stored pattern.
            if (textBoxPattern.Text != _parserDef.PatternString)
            {
                _parserDef.SetParser(_parent.ParserType, textBoxPattern.Text);
            }
            return true;
        }

        public override bool NextPage()
        {
            return ValidateData();
        }
    }

    /// <summary>
    /// Wizard page 3: the date and time formats.
    /// </summary>
    public class ParserPageFormats : ParserPageBase
    {
        private readonly TextBox textBoxDateTimeFormat = new TextBox { Name = "textBoxDateTimeFormat", Location = new Point(160, 20), Width = 250 };
        private readonly TextBox textBoxDateFormat = new TextBox { Name = "textBoxDateFormat", Location = new Point(160, 55), Width = 250 };
        private readonly TextBox textBoxTimeFormat = new TextBox { Name = "textBoxTimeFormat", Location = new Point(160, 90), Width = 250 };

        public ParserPageFormats(ParserWizard parent, ParserDefinition parserDef)
            : base(parent, parserDef)
        {
            Controls.Add(new Label { Text = "Date and time format:", Location = new Point(12, 23), AutoSize = true });
            Controls.Add(new Label { Text = "Date format:", Location = new Point(12, 58), AutoSize = true });
            Controls.Add(new Label { Text = "Time format:", Location = new Point(12, 93), AutoSize = true });
            Controls.AddRange(new Control[] { textBoxDateTimeFormat, textBoxDateFormat, textBoxTimeFormat });
        }

        /// <summary>
        /// False until the page is first shown. Finish validates all pages, and without this flag
        /// the still-empty boxes of a page never shown would overwrite the definition's three
        /// formats with empty strings.
        /// </summary>
        private bool _shown;

        public override bool LastPage()
        {
            _shown = true;
            textBoxDateTimeFormat.Text = _parserDef.DateTimeFormat;
            textBoxDateFormat.Text = _parserDef.DateFormat;
            textBoxTimeFormat.Text = _parserDef.TimeFormat;
            return true;
        }

        public override bool ValidateData()
        {
            if (_shown)
            {
                _parserDef.DateTimeFormat = textBoxDateTimeFormat.Text;
                _parserDef.DateFormat = textBoxDateFormat.Text;
                _parserDef.TimeFormat = textBoxTimeFormat.Text;
            }
            return true;
        }
    }
}
