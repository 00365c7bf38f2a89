using System.Collections.Generic;
using System.Windows.Forms;


namespace TelsaRio.UI
{
    /// <summary>
    /// Manage a separate form window or a tab page within the viewer's tab control.
    /// </summary>
    /// <typeparam name="T"></typeparam>
	public class LogViewerFeatureFormController<T> : ILogViewerFeatureFormController where T: BellavexTabPageForm
	{
        protected ILogViewerFeatureFormsFactory _formsFactory;
        protected ILogViewerFeatureFormsManager _formsManager;

        protected BellavexTabControl _tabControl;
        /// <summary>
        /// Set only by ShowAsModeless. Tab-mode lookups go through GetTabPage instead, and
        /// IsPopupVisible reads only this field.
        /// </summary>
        protected BellavexTabPageForm _form;
        protected Form _parent;
        protected SplitContainer _splitContainer;
        /// <summary>
        /// Stops a nested Close call, raised while _form.Close runs, from closing the same form
        /// twice.
        /// </summary>
        private bool _closingForm = false;

        public LogViewerFeatureFormController(Form parent, SplitContainer splitContainer, BellavexTabControl tabControl, ILogViewerFeatureFormsFactory formsFactory, ILogViewerFeatureFormsManager formsManager)
        {
            _parent = parent;
            _splitContainer = splitContainer;
            _tabControl = tabControl;
            _formsFactory = formsFactory;
            _formsManager = formsManager;
        }

        /// <summary>
        /// Always null, and the setter ignores its value.
        /// </summary>
        public DockPanel DockPanel
        {
            get { return null; }
            set {;}
        }

        public bool IsPopupVisible()
        {
            return _form != null;
        }

        public bool IsTabVisible()
        {
            return GetTabPage() != null;
        }

        /// <summary>
        /// Returns the first tab whose form is a T. Show never adds a second one while the first
        /// exists.
        /// </summary>
        private BellavexTabPage GetTabPage()
        {
            foreach (BellavexTabPage tabPage in _tabControl.TabPages)
            {
                if (tabPage.Form is T)
                    return tabPage;
            }
            return null;
        }

        public virtual BellavexTabPageForm ActiveForm()
        {
            BellavexTabPage bellavexTabPage = GetTabPage();
            if (bellavexTabPage != null)
                return bellavexTabPage.Form;
            return null;
        }

        /// <summary>
        ///  Show the form in a separate window or tab dependent on whether
        /// we're modaless or not.
        /// </summary>
        public void Show()
        {
            // The mode is stored per type name in the forms manager, so every controller for T
            // shares it.
            if (_formsManager.Modeless(typeof(T).ToString()))
            {
                ShowAsModeless();
                return;
            }

            ShowInTabControl();
        }

        private void ShowAsModeless()
        {
            // Only one modeless popup window at a time since the information is dependent
            // on the selected line, so don't recreate it if it is already launched.
            if (_form == null)
            {
                _form = _formsFactory.CreateForm(typeof(T).ToString());
                _form.Show(_parent);
            }
            // Runs even when the popup already exists, so reopening it focuses it and forces a
            // content update.
            _form.Focus();

            _form.UpdateUserControl(true);
        }

        /// <summary>
        ///  Close the form or tab dependent on whether we're modaless or not.
        /// </summary>
        public void Close()
        {
            if (_formsManager.Modeless(typeof(T).ToString()))
            {
                if (!_closingForm && _form != null)
                {
                    _closingForm = true;
                    _form.Close();
                    // Important to set the _form to null here since setting it in the FormClosed
                    // event will result in an exception. This results from the app shutting down before
                    // the events have been processed. The sequence is that:
                    // * App using thread 1
                    // * When window closed, the closed event is sent for processing
                    // * App shuts down, destroying thread 1.
                    // * Processes the close event which results in setting the _form variable
                    //   but since the thread is gone, we get COMException because the variable is in
                    //   the app thread memory space.
                    _form = null;

                    _closingForm = false;
                }
            }
            else
            {
                BellavexTabPage bellavexTabPage = GetTabPage();
                if (bellavexTabPage != null)
                {
                    _tabControl.Controls.Remove(bellavexTabPage);
                    // Mono keeps the index of a removed selected page that was not the last, but does not show the page now at it
                    _tabControl.SelectedTab?.Show();
                    // The page leaves the tab control before its form is closed.
                    bellavexTabPage.Form.Close();
                    _form = null;

                    // Hide split container if no tabs showing
                    if (_tabControl.Controls.Count == 0)
                    {
                        // CreateNewTab expands the panel again whenever a tab is added.
                        _splitContainer.Panel2Collapsed = true;
                    }
                }
            }
        }

        #region Show In Tab Control

        private void ShowInTabControl()
        {
            // Try last active tab
            if (!SelectExistingTab())
            {
                CreateNewTab();
            }
        }

        private bool SelectExistingTab()
		{
			bool exists = false;
			foreach (BellavexTabPage tabPage in _tabControl.TabPages)
			{
				T featureForm = tabPage.Form as T;
				if (featureForm != null)
				{
					_tabControl.SelectedTab = tabPage;
					exists = true;
                    // An existing tab is forced to update too, the same as a newly created one.
                    featureForm.UpdateUserControl(true);
					break;
				}
			}
			return exists;
        }

        private void CreateNewTab()
        {
            // Create new tab for all lines
			BellavexTabPage tabPage = _formsFactory.CreateBellavexTabPage(typeof(T).ToString());
			_tabControl.TabPages.Add(tabPage);
			_tabControl.SelectedTab = tabPage;
            _splitContainer.Panel2Collapsed = false;

            ((T)tabPage.Form).UpdateUserControl(true);
        }

        #endregion

        public void Toggle()
        {
            // Close must run before the flag flips, because Close reads the mode to choose between
            // popup and tab. Flipping first would leave the old view open.
            Close();
            _formsManager.Modeless(typeof(T).ToString(), !_formsManager.Modeless(typeof(T).ToString()));
            Show();
        }

        public BellavexTabPageForm CreateTabPageForm()
        {
            // The new form is not stored in _form, so IsPopupVisible and Close do not see it.
            return _formsFactory.CreateForm(typeof(T).ToString());
        }

        public void UpdateContents()
        {
            // The base version looks only at tab pages, so a modeless popup is not updated here.
            BellavexTabPageForm activeForm = ActiveForm();
            if (activeForm != null)
                activeForm.UpdateUserControl(false /* don't force */);
        }
    }
}
