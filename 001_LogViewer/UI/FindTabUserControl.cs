/*
 * Edits and runs a text search in the active log file's grid. The text box writes into the current
 * FindData as the user types. Both buttons call FindNext on the find control held by the feature
 * forms manager, which may not be this instance. FindNext saves the data as the default before
 * searching and reports a miss in the status label.
 */
using System.Windows.Forms;

namespace TelsaRio.UI
{
    /// <summary>
    /// The Find tab's "Find in File" page: the text to find in the active log file.
    /// </summary>
    public class FindTabUserControl : UserControl, IFindFormTabControl
    {
        private readonly TextBox _textBoxFind = new TextBox { Name = "textBoxFind", Dock = DockStyle.Top };
        private readonly Label _labelStatus = new Label { Name = "labelStatus", Dock = DockStyle.Top, AutoSize = true };
        private readonly FlowLayoutPanel _buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = false };
        /// <summary>
        /// Replaced whenever Data is set. The text box handler always writes into whichever object
        /// is current.
        /// </summary>
        private FindData _data = new FindData();

        public FindTabUserControl()
        {
            var buttonFindNext = new Button { Name = "buttonFindNext", Text = "Find &Next", AutoSize = true };
            var buttonFindPrevious = new Button { Name = "buttonFindPrevious", Text = "Find Pre&vious", AutoSize = true };
            buttonFindNext.Click += (sender, e) => Program.AppForm.FeatureFormsManager.FindFormUserControl.FindNext(true);
            buttonFindPrevious.Click += (sender, e) => Program.AppForm.FeatureFormsManager.FindFormUserControl.FindNext(false);
            _buttons.Controls.Add(buttonFindNext);
            _buttons.Controls.Add(buttonFindPrevious);
            // Top-docked controls stack in reverse order of adding. The text box therefore ends up
            // at the top, then the buttons, then the status label.
            Controls.Add(_labelStatus);
            Controls.Add(_buttons);
            Controls.Add(_textBoxFind);
            _textBoxFind.TextChanged += (sender, e) => _data.FindText = _textBoxFind.Text;
        }

        /// <summary>Places the find options (match case, search up) beside the Find Next / Find Previous buttons.</summary>
        public void AddOptions(params Control[] options)
        {
            _buttons.Controls.AddRange(options);
        }

        public FindData Data
        {
            get { return _data; }
            set
            {
                _data = value;
                // Setting the text can raise TextChanged, which writes the same text back into the
                // new data.
                _textBoxFind.Text = value.FindText;
            }
        }

        public void FindNext(bool forward)
        {
            LogFileGridForm gridForm = Program.AppForm.ActiveLogFileGridForm;
            if (gridForm == null || string.IsNullOrEmpty(_data.FindText))
            {
                return;
            }
            FindData.ItemManager.SaveAsDefault(_data);
            // Case sensitivity is the inverse of MatchCase. A result of -1 means no row was found
            // and shows the message; any other result clears it.
            int row = gridForm.Find(_data.FindText, !_data.MatchCase, false, forward, false, false);
            _labelStatus.Text = row == -1 ? string.Format("'{0}' was not found.", _data.FindText) : string.Empty;
        }

        public void Activate()
        {
            _textBoxFind.Focus();
            _textBoxFind.SelectAll();
        }

        public void TabSelected()
        {
        }

        public void TabDeselected()
        {
        }

        public void UpdateContents(bool activatingTab)
        {
            if (activatingTab)
            {
                Activate();
            }
        }
    }
}
