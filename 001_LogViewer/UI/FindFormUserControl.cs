/*
 * Hosts the find panel with two tabs: a single-file find tab built by the designer and a
 * find-in-files tab created through Program.Factory in the constructor. Both tabs share one
 * FindData, which Load replaces with the stored default and pushes into each tab before restoring
 * the checkboxes and the selected tab. The Match case and Search Up checkboxes are handed to the
 * find tab and write their state into the shared FindData, and every tab change saves it back as
 * the default. Enter and Find Next go to the find tab, while Pin and Close go to the Find feature
 * form controller.
 */
using TelsaRio.Properties;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace TelsaRio.UI
{
    public partial class FindFormUserControl : BellavexTabPageUserControl
    {
        /// <summary>
        /// Created by the factory rather than the designer, so it is docked and added to
        /// tabPageFindInFiles by hand in the constructor.
        /// </summary>
        private IFindFormTabControl findInFilesTabUserControl1;

        /// <summary>
        /// Load replaces this instance, but the checkbox lambdas read the field each time they run,
        /// so they update whichever FindData is current.
        /// </summary>
        private FindData _findData = new FindData();
        /// <summary>
        /// Supplies the stored default FindData in Load; tab changes save through
        /// FindData.ItemManager.
        /// </summary>
        private Bellavex.LogParser.ItemManager<FindData> _findDataItemManager = FindData.ItemManager;

        public FindFormUserControl()
        {
            InitializeComponent();

            this.findInFilesTabUserControl1 = Program.Factory.CreateFindInFilesTabUserControl();
            Control c = this.findInFilesTabUserControl1 as Control;
            c.Dock = DockStyle.Fill;
            tabPageFindInFiles.Controls.Add(c);
            findTabUserControl1.AddOptions(checkBoxMatchCase, checkBoxSearchUp);

            checkBoxSearchUp.CheckedChanged += (sender, e) => _findData.SearchUp = checkBoxSearchUp.Checked;
            checkBoxMatchCase.CheckedChanged += (sender, e) => _findData.MatchCase = checkBoxMatchCase.Checked;
        }

        /// <summary>
        /// Looks the controller up on every access instead of caching it.
        /// </summary>
        private ILogViewerFeatureFormController TabPageFormManager
        {
            get { return Program.AppForm.FeatureFormsManager[LogViewerFeatureFormsManager.Find]; }
        }

        private void SetButtonText()
        {
            // The label depends on the ModelessFind preference, so it is re-read after each
            // Toggle.
            buttonPinUnpin.Text = Bellavex.LogParser.AppConfig.Instance.AppPreferencesConfig.ModelessFind ? "&Pin" : "Un&pin";
        }

        public override void UpdateContents(bool activatingTab)
        {
            SetButtonText();

            // When the panel is being activated, it always returns to the single-file tab and
            // refreshes that tab's hosted control.
            if (activatingTab)
            {
                Focus();
                tabControl1.SelectedTab = this.tabPageFind;
                (tabControl1.SelectedTab.Controls[0] as IFindFormTabControl).UpdateContents(activatingTab);
            }
        }

        private void ButtonPinFloatClick(object sender, EventArgs e)
        {
            TabPageFormManager.Toggle();
            SetButtonText();
        }

        private void ButtonCloseClick(object sender, EventArgs e)
        {
            TabPageFormManager.Close();
        }

        public string FindText
        {
            get { return _findData.FindText; }
        }

        /// <summary>
        /// Setting the checkboxes here fires their CheckedChanged handlers, which write the same
        /// values back into the new FindData.
        /// </summary>
        private void FindFormUserControl_Load(object sender, EventArgs e)
        {
            _findData = _findDataItemManager.DefaultItem();
            findTabUserControl1.Data = _findData;
            findInFilesTabUserControl1.Data = _findData;
            checkBoxSearchUp.Checked = _findData.SearchUp;
            checkBoxMatchCase.Checked = _findData.MatchCase;
            tabControl1.SelectedIndex = _findData.SelectedFindTab;
        }

        /// <summary>
        /// Saving on every change means the next Load reopens on this tab.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            _findData.SelectedFindTab = tabControl1.SelectedIndex;
            FindData.ItemManager.SaveAsDefault(_findData);
        }

        /// <summary>
        /// Returning true consumes Enter so the base class does not process it further.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Enter)
            {
                FindNext(true);
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void buttonFindNext_Click(object sender, EventArgs e)
        {
            FindNext(true);
        }

        private void buttonFindPrevious_Click(object sender, EventArgs e)
        {
            FindNext(false);
        }

        /// <summary>
        /// Search Up flips the direction: with it checked, forward=true passes false and
        /// forward=false passes true.
        /// </summary>
        public void FindNext(bool forward)
        {
            this.findTabUserControl1.FindNext(forward ? !_findData.SearchUp : _findData.SearchUp);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.vendor.example/index.php/help/find");
        }

        /// <summary>
        /// Relies on each tab page holding its IFindFormTabControl as its first child.
        /// </summary>
        public void Activate()
        {
            (tabControl1.SelectedTab.Controls[0] as IFindFormTabControl).Activate();
        }

        private void textBoxFind_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Enter)
            {
                this.FindNext(true);
            }
        }

        private void LinkLabel1LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.vendor.example/index.php/download");
        }

        /// <summary>
        /// Forwards to the control on tabControl1.SelectedTab as it is when the event fires.
        /// </summary>
        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            (tabControl1.SelectedTab.Controls[0] as IFindFormTabControl).TabSelected();
        }

        private void tabControl1_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            (tabControl1.SelectedTab.Controls[0] as IFindFormTabControl).TabDeselected();
        }
    }
}
