/*
 * Builds the program's main objects for callers such as the basic panel, which asks it for a
 * feature forms manager, a forms factory and one controller per feature form. Each method
 * constructs a new object of one concrete type and passes its arguments straight to that type's
 * constructor. The factory keeps no state, so two calls never return the same instance.
 */
using System.Windows.Forms;
using Bellavex.LogParser;

namespace TelsaRio.UI
{
    /// <summary>
    /// Creates the objects of the production program (Program.Main wires it in).
    /// </summary>
    public class LogViewerObjectFactory : ILogViewerObjectFactory
    {
        public LogViewerApplication CreateApplication(string[] args)
        {
            return new LogViewerApplication(args);
        }

        public LogViewerFeatureFormsManager CreateFeatureFormsManager(BellavexTabControl tabPageControl)
        {
            return new LogViewerFeatureFormsManager(tabPageControl);
        }

        public LogViewerFeatureFormsFactory CreateFeatureFormsFactory(LogViewerFeatureFormsManager formsManager)
        {
            return new LogViewerFeatureFormsFactory(formsManager);
        }

        /// <summary>
        /// T picks the feature form the controller manages and must derive from
        /// BellavexTabPageForm.
        /// </summary>
        public LogViewerFeatureFormController<T> CreateFeatureFormController<T>(Form parent, SplitContainer splitContainer, BellavexTabControl tabControl,
            ILogViewerFeatureFormsFactory formsFactory, ILogViewerFeatureFormsManager formsManager) where T : BellavexTabPageForm
        {
            return new LogViewerFeatureFormController<T>(parent, splitContainer, tabControl, formsFactory, formsManager);
        }

        public LogFileGridCtrl CreateLogFileGridCtrl(LogFileGridForm parent, IParserDefinition parserDef)
        {
            return new LogFileGridCtrl(parent, parserDef);
        }

        public IFindFormTabControl CreateFindInFilesTabUserControl()
        {
            return new FindInFilesTabUserControl();
        }
    }
}
