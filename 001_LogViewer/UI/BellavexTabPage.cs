/*
 * Hosts a form as the content of a tab page. The form becomes a borderless child control that
 * fills the page, and it is closed when the page is disposed.
 */
using System.Windows.Forms;

namespace TelsaRio.UI
{
    /// <summary>
    /// A tab page of a BellavexTabControl hosting one BellavexTabPageForm.
    /// </summary>
    public class BellavexTabPage : TabPage
    {
        // in the order of BellavexTabControl's image list
        public enum ImageType
        {
            LogViewer,
            Chart,
            LineProperties,
            Find,
            FolderWatcher
        }

        public BellavexTabPage(BellavexTabPageForm form, ImageType imageType, string text)
        {
            Form = form;
            Text = text;
            // The enum value is used directly as the image index, so the enum's order must match
            // the image list.
            ImageIndex = (int)imageType;
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            Controls.Add(form);
            form.Show();
        }

        public BellavexTabPageForm Form { get; private set; }

        protected override void Dispose(bool disposing)
        {
            // Skips a form that has already been disposed, for example one that was closed on its
            // own.
            if (disposing && !Form.IsDisposed)
            {
                Form.Close();
            }
            base.Dispose(disposing);
        }
    }
}
