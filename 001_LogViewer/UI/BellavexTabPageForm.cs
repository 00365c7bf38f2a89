namespace TelsaRio.UI
{
    /// <summary>
    /// Base of the forms shown in a tab page of the viewer (or as their own window): hosts one tab page user control.
    /// </summary>
    public class BellavexTabPageForm : BellavexForm
    {
        private BellavexTabPageUserControl _userControl;
        private bool _visibleChanging;

        public void SetUserControl(BellavexTabPageUserControl userControl)
        {
            // The same control again: nothing to do, so no remove and re-add.
            if (_userControl == userControl)
            {
                return;
            }
            if (_userControl != null)
            {
                // The previous control is only removed, not disposed, so it stays usable
                // elsewhere.
                Controls.Remove(_userControl);
            }
            _userControl = userControl;
            if (_userControl != null)
            {
                _userControl.Dock = System.Windows.Forms.DockStyle.Fill;
                Controls.Add(_userControl);
            }
        }

        public virtual void UpdateUserControl(bool activatingTab)
        {
            if (_userControl != null)
            {
                _userControl.UpdateContents(activatingTab);
            }
        }

        protected override void OnVisibleChanged(System.EventArgs e)
        {
            // Mono: a form in a tab page that was 0 px high sets its bounds again while it is shown, which shows it again
            if (_visibleChanging)
            {
                return;
            }
            _visibleChanging = true;
            try
            {
                base.OnVisibleChanged(e);
            }
            finally
            {
                _visibleChanging = false;
            }
        }

        protected override void OnFormClosed(System.Windows.Forms.FormClosedEventArgs e)
        {
            // the user control may be shared (find) or belong to a log file (chart): it outlives this form
            if (_userControl != null)
            {
                // Detached before base runs, so the control is not disposed along with the form.
                _userControl.Closing();
                Controls.Remove(_userControl);
            }
            base.OnFormClosed(e);
        }
    }
}
