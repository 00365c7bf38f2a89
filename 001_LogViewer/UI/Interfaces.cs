/*
 * Declares the contracts between the log viewer's main form and its feature panels: charts, filter
 * actions, find tabs, feature form controllers and managers, the panel holding the log grids, and
 * an object factory that creates the concrete parts. FindFormUserControl, for example, gets its
 * find-in-files tab from CreateFindInFilesTabUserControl and its controller through
 * FeatureFormsManager.
 */
using Bellavex.LogParser;
using System.Windows.Forms;

namespace TelsaRio.UI
{
    public interface IChartControl
    {
        bool ParserChanged { get; set; }

        bool RefreshNeeded { get; set; }

        void AppPreferencesChanged();

        void LoadChart();

        void SaveSettings(FileSettings fs);

        BellavexTabPageUserControl UserControl { get; }
    }

    public interface IFilterActionProcessor
    {
        void AddFilter(int column, string value, Filter.CompareTypes compare);

        void Apply();

        void AddDateTimeFilter(System.DateTime dateTime, bool greaterOrEqual);

        void AddDateTimeRangeFilter(System.DateTime dtGreaterThanOrEqual, System.DateTime dtLessThanOrEqual);

        void Clear();

        void FilterButton();

        void Manage();

        void NotifyAppPreferencesChanged();

        void Recent(string filterSetName);

        void SeverityButtonClick(ToolStripButton tsb, SeverityFilter.SeverityTypes type);
        void Redo();
        void Undo();
        void RestoreFilterFromSavedSettings(LogFile logFile, FileSettings fileSettings);
    }

    /// <summary>
    /// Implemented by the control that sits first on each find tab page; the find panel assigns
    /// Data so both tabs share one FindData, and it calls TabSelected, TabDeselected and
    /// UpdateContents as tabs change or the panel opens.
    /// </summary>
    public interface IFindFormTabControl
    {
        void Activate();

        void TabSelected();

        void TabDeselected();

        void UpdateContents(bool activatingTab);

        FindData Data { get; set; }
    }

    /// <summary>
    /// The find panel's Pin button calls Toggle and its Close button calls Close on the controller
    /// registered for Find.
    /// </summary>
    public interface ILogViewerFeatureFormController
    {
        BellavexTabPageForm ActiveForm();

        bool IsPopupVisible();

        bool IsTabVisible();

        void Close();

        void Show();

        void Toggle();

        void UpdateContents();

        BellavexTabPageForm CreateTabPageForm();

        DockPanel DockPanel { get; set; }
    }

    public interface ILogViewerFeatureFormsFactory
    {
        BellavexTabPageForm CreateForm(string formName);

        BellavexTabPage CreateBellavexTabPage(string formName);
    }

    public interface ILogViewerFeatureFormsManager
    {
        bool Modeless(string formName);

        bool Modeless(string formName, bool pin);
    }

    public interface ILogViewerFormPanel
    {
        void AddLogFile(LogFileGridForm gridForm);

        OverviewTabPageForm CreateOverviewForm();

        void DisplayOverviewForm();

        /// <summary>
        /// Indexed by form name, such as LogViewerFeatureFormsManager.Find, to reach a feature form
        /// controller.
        /// </summary>
        LogViewerFeatureFormsManager FeatureFormsManager			{ get; }

        void LoopOverEveryGridForm(LogViewerForm.LogViewerGridFormInvoker method);

        int OpenDocumentCount										{ get; }

        void Load();

        void Resize();

        void SavePreferences();

        LogFileGridForm ThreadSafeActiveLogFileGridForm();
    }

    /// <summary>
    /// Central place where the application, feature form plumbing, grid controls and the
    /// find-in-files tab get their concrete types.
    /// </summary>
    public interface ILogViewerObjectFactory
	{
		LogViewerApplication CreateApplication(string[] args);

		LogViewerFeatureFormsManager CreateFeatureFormsManager(BellavexTabControl tabPageControl);

		LogViewerFeatureFormsFactory CreateFeatureFormsFactory(LogViewerFeatureFormsManager formsManager);

		/// <summary>
		/// The generic controller is tied to one BellavexTabPageForm type and receives the factory
		/// and manager through their interfaces.
		/// </summary>
		LogViewerFeatureFormController<T> CreateFeatureFormController<T>(Form parent, SplitContainer splitContainer, BellavexTabControl tabControl, ILogViewerFeatureFormsFactory formsFactory, ILogViewerFeatureFormsManager formsManager) where T : BellavexTabPageForm;
		
		LogFileGridCtrl CreateLogFileGridCtrl(LogFileGridForm parent, IParserDefinition parserDef);

        IFindFormTabControl CreateFindInFilesTabUserControl();
    }
}
