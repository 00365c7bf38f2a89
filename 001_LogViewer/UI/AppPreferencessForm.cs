/*
 * Lays out the preferences dialog in code and moves values between its controls and
 * AppConfig.Instance.AppPreferencesConfig. The constructor fills every control from the current
 * preferences. Nothing is written back until OK. The OK handler copies each control into the
 * preferences, rebuilds the severity filter list by position, writes the XML configuration and
 * asks the main form to update its controls. Cancel closes without touching the preferences, so
 * colour changes that live only on the buttons are dropped.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Bellavex.LogParser;

namespace TelsaRio.UI
{
    /// <summary>
    /// View > Preferences: the preferences the viewer reads. OK stores them and writes AppConfig.xml.
    /// </summary>
    public class AppPreferencessForm : BellavexForm
    {
        /// <summary>
        /// OK assigns every edited value into this object before XmlWrite is called.
        /// </summary>
        private readonly AppPreferencesConfig _preferences = AppConfig.Instance.AppPreferencesConfig;
        private readonly CheckedListBox checkedListBoxSeverities = new CheckedListBox { Name = "checkedListBoxSeverities", Location = new Point(300, 30), Size = new Size(200, 250), CheckOnClick = true };
        private readonly TextBox textBoxDateFormat = new TextBox { Name = "textBoxDateFormat", Location = new Point(130, 300), Width = 370 };
        private readonly TextBox textBoxEditor = new TextBox { Name = "textBoxEditor", Location = new Point(130, 330), Width = 370 };
        private readonly Button buttonColorOddRows = new Button { Name = "buttonColorOddRows", Text = "Odd rows", Location = new Point(12, 260), Width = 130 };
        private readonly Button buttonColorEvenRows = new Button { Name = "buttonColorEvenRows", Text = "Even rows", Location = new Point(150, 260), Width = 130 };
        /// <summary>
        /// Y position of the next check box. AddCheckBox moves it down 26 px per box, so the nine
        /// boxes run from 10 to 218, above the colour buttons at 260.
        /// </summary>
        private int _top = 10;

        public AppPreferencessForm()
        {
            DialogLayout.Frame(this, "Preferences", 512, 400);

            // These names are the keys that Checked looks up in ButtonOK_Click. A name changed
            // here must be changed there too, or Single throws.
            AddCheckBox("checkBoxWhitespace", "Display whitespace", _preferences.DisplayWhitespace);
            AddCheckBox("checkBoxRowHeight", "Allow row height resizing", _preferences.AllowRowHeightResizing);
            AddCheckBox("checkBoxLineNumbers", "Display line numbers", _preferences.DisplayLineNumbers);
            AddCheckBox("checkBoxGridLines", "Display grid lines", _preferences.DisplayGridLines);
            AddCheckBox("checkBoxDelta", "Display delta column", _preferences.DisplayDeltaColumn);
            AddCheckBox("checkBoxTooltips", "Display grid tooltips", _preferences.DisplayGridToolstripPopups);
            AddCheckBox("checkBoxFullPath", "Display full path in title", _preferences.DisplayFullPathInTitleBar);
            AddCheckBox("checkBoxAlwaysOnTop", "Always on top", _preferences.AlwaysOnTop);
            AddCheckBox("checkBoxOpenLastFiles", "Open last files at start", _preferences.OpenLastFileOnStartup);

            // Each button keeps its colour as its own BackColor. ButtonColor_Click edits it there,
            // and OK reads it back from there.
            buttonColorOddRows.BackColor = _preferences.ColorOddRows;
            buttonColorEvenRows.BackColor = _preferences.ColorEvenRows;
            buttonColorOddRows.Click += ButtonColor_Click;
            buttonColorEvenRows.Click += ButtonColor_Click;
            Controls.Add(buttonColorOddRows);
            Controls.Add(buttonColorEvenRows);

            Controls.Add(new Label { Text = "Severity buttons shown:", Location = new Point(300, 10), AutoSize = true });
            // Items are added in SeverityFilterList order, so list box item i stands for filter i.
            // ButtonOK_Click depends on that index match.
            foreach (var severity in _preferences.SeverityFilters.SeverityFilterList)
            {
                // A filter with empty text is listed as "(blank)" so its row can still be seen and
                // checked.
                checkedListBoxSeverities.Items.Add(string.IsNullOrEmpty(severity.Text) ? "(blank)" : severity.Text, severity.Enabled);
            }
            Controls.Add(checkedListBoxSeverities);

            Controls.Add(new Label { Text = "Date format:", Location = new Point(12, 303), AutoSize = true });
            Controls.Add(new Label { Text = "Editor:", Location = new Point(12, 333), AutoSize = true });
            textBoxDateFormat.Text = _preferences.DefaultDateFormat;
            textBoxEditor.Text = _preferences.Editor;
            Controls.Add(textBoxDateFormat);
            Controls.Add(textBoxEditor);

            DialogLayout.OkCancel(this, ButtonOK_Click);
        }

        /// <summary>
        /// Places an auto-sized check box at the current _top and then moves _top down one row.
        /// </summary>
        private void AddCheckBox(string name, string text, bool value)
        {
            Controls.Add(new CheckBox { Name = name, Text = text, Checked = value, Location = new Point(12, _top), AutoSize = true });
            _top += 26;
        }

        /// <summary>
        /// Searches only the form's direct controls by name. Single throws if no box or more than
        /// one box has that name.
        /// </summary>
        private bool Checked(string name)
        {
            return Controls.OfType<CheckBox>().Single(c => c.Name == name).Checked;
        }

        /// <summary>
        /// Both colour buttons share this handler, and the sender decides which one is edited.
        /// Cancelling the colour dialog keeps the old colour.
        /// </summary>
        private void ButtonColor_Click(object sender, EventArgs e)
        {
            var button = (Button)sender;
            using (var dialog = new ColorDialog { Color = button.BackColor })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    button.BackColor = dialog.Color;
                }
            }
        }

        /// <summary>
        /// Copies every control back into the preferences, saves them, refreshes the main form, and
        /// then sets DialogResult, which closes the dialog.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            _preferences.DisplayWhitespace = Checked("checkBoxWhitespace");
            _preferences.AllowRowHeightResizing = Checked("checkBoxRowHeight");
            _preferences.DisplayLineNumbers = Checked("checkBoxLineNumbers");
            _preferences.DisplayGridLines = Checked("checkBoxGridLines");
            _preferences.DisplayDeltaColumn = Checked("checkBoxDelta");
            _preferences.DisplayGridToolstripPopups = Checked("checkBoxTooltips");
            _preferences.DisplayFullPathInTitleBar = Checked("checkBoxFullPath");
            _preferences.AlwaysOnTop = Checked("checkBoxAlwaysOnTop");
            _preferences.OpenLastFileOnStartup = Checked("checkBoxOpenLastFiles");
            _preferences.ColorOddRows = buttonColorOddRows.BackColor;
            _preferences.ColorEvenRows = buttonColorEvenRows.BackColor;
            _preferences.DefaultDateFormat = textBoxDateFormat.Text;
            _preferences.Editor = textBoxEditor.Text;
            // Rebuilds the list by index: each filter keeps its type, text and chart colour and
            // takes Enabled from the list box item at the same index. Example: with filters
            // [Error, Warning], unchecking item 1 gives Warning with Enabled false and leaves
            // Error unchanged.
            _preferences.SeverityFilters.SetSeverityFilters(_preferences.SeverityFilters.SeverityFilterList
                .Select((f, i) => new SeverityFilter(f.SeverityType, checkedListBoxSeverities.GetItemChecked(i), f.Text, f.ChartColor)).ToList());
            // Written after all the assignments above, so the saved file holds every new value.
            AppConfig.Instance.XmlWrite();
            Program.AppForm.UpdateControls();
            DialogResult = DialogResult.OK;
        }
    }
}
