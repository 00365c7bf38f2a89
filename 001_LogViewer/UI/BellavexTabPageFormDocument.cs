using System.Windows.Forms;

namespace TelsaRio.UI
{
    /// <summary>
    /// Base of the document forms (a log file each) hosted in the top tab control.
    /// </summary>
    public class BellavexTabPageFormDocument : BellavexTabPageForm
    {
        public BellavexTabPageFormDocument(Form parent)
        {
            // Not changed after construction.
            MyParentForm = parent;
        }

        public Form MyParentForm { get; private set; }

        /// <summary>
        /// Not set by the constructor; null until assigned.
        /// </summary>
        public BellavexTabPage TabPage { get; set; }
    }
}
