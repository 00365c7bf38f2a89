using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Bellavex.LogParser;

namespace TelsaRio.UI
{
    /// <summary>
    /// The Basic version's layout of the main form: log files in tab pages of the top tab control, the feature forms
    /// (line properties, chart, find) in the bottom tab control.
    /// </summary>
    public class LogViewerFormPanelBasic : ILogViewerFormPanel
    {
        private readonly BellavexTabControl _tabControlTop;
        private readonly SplitContainer _splitContainer;
        private BellavexTabPage _overviewTabPage;

        public LogViewerFormPanelBasic(LogViewerForm form, BellavexTabControl tabControlTop, BellavexTabControl tabControlBottom, SplitContainer splitContainer)
        {
            _tabControlTop = tabControlTop;
            _splitContainer = splitContainer;

            // The manager comes first because the factory and every feature form controller take
            // it.
            FeatureFormsManager = Program.Factory.CreateFeatureFormsManager(tabControlBottom);
            var formsFactory = Program.Factory.CreateFeatureFormsFactory(FeatureFormsManager);
            FeatureFormsManager.Add(LogViewerFeatureFormsManager.LineProperties,
                Program.Factory.CreateFeatureFormController<LinePropertiesTabPageForm>(form, splitContainer, tabControlBottom, formsFactory, FeatureFormsManager));
            FeatureFormsManager.Add(LogViewerFeatureFormsManager.Chart,
                Program.Factory.CreateFeatureFormController<ChartTabPageForm>(form, splitContainer, tabControlBottom, formsFactory, FeatureFormsManager));
            FeatureFormsManager.Add(LogViewerFeatureFormsManager.Find,
                Program.Factory.CreateFeatureFormController<FindTabPageForm>(form, splitContainer, tabControlBottom, formsFactory, FeatureFormsManager));

            // a closed log file's tab page is disposed, which closes its form
            _tabControlTop.ControlRemoved += (sender, e) => e.Control.Dispose();
        }

        public LogViewerFeatureFormsManager FeatureFormsManager { get; private set; }

        public void AddLogFile(LogFileGridForm gridForm)
        {
            var tabPage = new BellavexTabPage(gridForm, BellavexTabPage.ImageType.LogViewer, gridForm.Text);
            gridForm.TabPage = tabPage;
            _tabControlTop.TabPages.Add(tabPage);
            _tabControlTop.SelectedTab = tabPage;
        }

        public OverviewTabPageForm CreateOverviewForm()
        {
            return new OverviewTabPageForm();
        }

        public void DisplayOverviewForm()
        {
            // Closing the overview removes it from the top tab control, and the ControlRemoved
            // handler disposes it, so a disposed page means a new one must be built.
            if (_overviewTabPage == null || _overviewTabPage.IsDisposed)
            {
                _overviewTabPage = new BellavexTabPage(CreateOverviewForm(), BellavexTabPage.ImageType.LogViewer, "Overview");
                _tabControlTop.TabPages.Add(_overviewTabPage);
            }
            _tabControlTop.SelectedTab = _overviewTabPage;
        }

        private List<LogFileGridForm> GridForms
        {
            get
            {
                // Skips pages that are not BellavexTabPage or whose form is not a LogFileGridForm,
                // such as the overview. ToList gives a snapshot, so the caller may close tabs
                // while looping.
                return _tabControlTop.TabPages.OfType<BellavexTabPage>()
                    .Select(page => page.Form as LogFileGridForm).Where(form => form != null).ToList();
            }
        }

        public void LoopOverEveryGridForm(LogViewerForm.LogViewerGridFormInvoker method)
        {
            foreach (var gridForm in GridForms)
            {
                method(gridForm);
            }
        }

        public int OpenDocumentCount
        {
            get { return GridForms.Count; }
        }

        public void Load()
        {
            _splitContainer.Panel2Collapsed = true;
            FeatureFormsManager.ShowSavedTabPages();
            // a distance saved from a taller window may not fit this one (Mono crashes on it)
            int distance = AppConfig.Instance.AppPreferencesConfig.SplitterDistance;
            // Example: Height 600, Panel2MinSize 25 and SplitterWidth 4 allow at most 571. Zero or
            // less means no saved distance, and the default is kept.
            if (distance > 0 && distance <= _splitContainer.Height - _splitContainer.Panel2MinSize - _splitContainer.SplitterWidth)
            {
                _splitContainer.SplitterDistance = distance;
            }
            Resize();
        }

        public void Resize()
        {
            // the main form is an MDI container: under Mono its MDI client area covers the panel after a resize,
            // until the panel is stacked above it again
            _splitContainer.Parent.SendToBack();
            _splitContainer.Parent.BringToFront();
        }

        public void SavePreferences()
        {
            FeatureFormsManager.SavePreferences();
            // Load reads this value back at the next start and checks it against the window then.
            AppConfig.Instance.AppPreferencesConfig.SplitterDistance = _splitContainer.SplitterDistance;
        }

        public LogFileGridForm ThreadSafeActiveLogFileGridForm()
        {
            // by index: while a tab page is being removed, Mono's SelectedTab can point past the last page
            int index = _tabControlTop.SelectedIndex;
            var tabPage = index >= 0 && index < _tabControlTop.TabPages.Count ? _tabControlTop.TabPages[index] as BellavexTabPage : null;
            // Null when no tab is selected, or when the selected page is not a log file, as with
            // the overview.
            return tabPage == null ? null : tabPage.Form as LogFileGridForm;
        }
    }
}
