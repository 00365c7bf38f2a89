namespace TelsaRio.UI
{
    /// <summary>
    /// Base of the feature forms (line properties, find, chart), shown by their feature form controller.
    /// </summary>
    public class BellavexTabPageFormTools : BellavexTabPageForm
    {
        /// <summary>
        /// Null when made with the parameterless constructor; closing then notifies no controller.
        /// </summary>
        private readonly ILogViewerFeatureFormController _tabPageFormManager;

        public BellavexTabPageFormTools()
        {
        }

        public BellavexTabPageFormTools(ILogViewerFeatureFormController tabPageFormManager)
        {
            _tabPageFormManager = tabPageFormManager;
        }

        public BellavexTabPageFormTools(ILogViewerFeatureFormController tabPageFormManager, BellavexTabPageUserControl userControl)
            : this(tabPageFormManager)
        {
            SetUserControl(userControl);
        }

        protected override void OnFormClosed(System.Windows.Forms.FormClosedEventArgs e)
        {
            // Base runs first, so the user control is detached before the controller drops the
            // window or tab.
            base.OnFormClosed(e);
            // closed by its window or its tab's close button: let the controller drop the window or the tab page
            if (_tabPageFormManager != null)
            {
                _tabPageFormManager.Close();
            }
        }
    }
}
