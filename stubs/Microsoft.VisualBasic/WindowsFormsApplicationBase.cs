// Stand-in for Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase: Mono has no Microsoft.VisualBasic
// runtime. Only what LogViewerApplication uses: OnCreateMainForm, MainForm and Run(string[]).
using System.Windows.Forms;

namespace Microsoft.VisualBasic.ApplicationServices
{
    public class WindowsFormsApplicationBase
    {
        protected Form MainForm { get; set; }

        protected virtual void OnCreateMainForm()
        {
        }

        public void Run(string[] commandLine)
        {
            OnCreateMainForm();
            Application.Run(MainForm);
        }
    }
}
