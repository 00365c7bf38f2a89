/*
 * Base user control whose UpdateContents and Closing hooks do nothing unless a subclass overrides
 * them.
 */
using System.Windows.Forms;

namespace TelsaRio.UI
{
    public class BellavexTabPageUserControl : UserControl
    {
        public virtual void UpdateContents(bool activatingTab)
        {
        }

        public virtual void Closing()
        {
        }
    }
}
