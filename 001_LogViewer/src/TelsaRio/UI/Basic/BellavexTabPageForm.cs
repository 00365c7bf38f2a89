namespace TelsaRio.UI
{
    /// <summary>
    /// Base of the forms shown in a tab page of the viewer (or as their own window): hosts one tab page user control.
    /// </summary>
    public class BellavexTabPageForm : BellavexForm
    {
        private BellavexTabPageUserControl _userControl;

        public void SetUserControl(BellavexTabPageUserControl userControl)
        {
            if (_userControl == userControl)
            {
                return;
            }
            if (_userControl != null)
            {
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

        protected override void OnFormClosed(System.Windows.Forms.FormClosedEventArgs e)
        {
            // the user control may be shared (find) or belong to a log file (chart): it outlives this form
            if (_userControl != null)
            {
                _userControl.Closing();
                Controls.Remove(_userControl);
            }
            base.OnFormClosed(e);
        }
    }
}
