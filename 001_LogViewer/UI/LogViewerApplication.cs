/*
 * Hosts the viewer in the Visual Basic application framework, passing the stored command-line
 * arguments to the main form.
 */
using System.Windows.Forms;
using Microsoft.VisualBasic.ApplicationServices;
using NLog;

namespace TelsaRio.UI
{
    public class LogViewerApplication : WindowsFormsApplicationBase
    {
        protected string[] Args { get; set; }

        public LogViewerApplication(string[] args)
            : base()
        {
            Args = args;
        }

        protected override void OnCreateMainForm()
        {
            LogViewerForm form = new LogViewerForm(Args);
            // Shared through Program.AppForm, which the grid selection code calls to update
            // controls.
            Program.AppForm = form;
            MainForm = form;
        }
    }
}
