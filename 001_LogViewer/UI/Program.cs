using System;
using System.Windows.Forms;
using NLog;
using System.Diagnostics;

namespace TelsaRio.UI
{
    public static class Program
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The "main" application form.
        /// </summary>
        public static LogViewerForm AppForm { get; set; }

        public static ILogViewerObjectFactory Factory { get; set; }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment for dialogs, clipboard and
        /// drag-and-drop.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Trace.WriteLine(logger.ToString());
            logger.Trace("Logger loaded!");

            Application.EnableVisualStyles();
            // This throws if any window already exists, so both calls must stay ahead of
            // CreateApplication.
            Application.SetCompatibleTextRenderingDefault(false);

            // Wire in the object factory implementation to instantiate objects for production
            Factory = new LogViewerObjectFactory();

            // Create the app with the app form and run the message loop.
            Factory.CreateApplication(args).Run(args);
        }
    }
}
