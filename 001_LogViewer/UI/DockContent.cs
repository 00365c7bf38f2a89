/*
 * Form base with a settable tooltip text and an overridable persist string that is empty by
 * default.
 */
using System.Windows.Forms;

namespace TelsaRio.UI
{
    public class DockContent : Form
    {
        protected virtual string GetPersistString()
        {
            return "";
        }

        public string ToolTipText { get; set; }
    }
}
