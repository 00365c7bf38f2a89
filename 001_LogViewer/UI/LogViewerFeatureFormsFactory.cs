/*
 * Creates feature forms chosen by the full type name of the form class, the string the controller
 * builds with typeof(T).ToString(). Each known form is given the forms manager's entry for its
 * key, and the find form also gets the manager's find user control. CreateForm returns the bare
 * form for use as a separate window, while CreateBellavexTabPage wraps a new form in a tab page
 * with its icon type and title. Names that match no case return null.
 */
using System.Windows.Forms;

namespace TelsaRio.UI
{
    public class LogViewerFeatureFormsFactory : ILogViewerFeatureFormsFactory
    {
        #region variables

        protected LogViewerFeatureFormsManager _formsManager;

        #endregion

        public LogViewerFeatureFormsFactory(LogViewerFeatureFormsManager formsManager)
        {
            _formsManager = formsManager;
        }

        public virtual BellavexTabPageForm CreateForm(string formName)

        {
            if (formName == typeof(LinePropertiesTabPageForm).ToString())
            {
                return new LinePropertiesTabPageForm(_formsManager[LogViewerFeatureFormsManager.LineProperties]);
            }
            else if (formName == typeof(ChartTabPageForm).ToString())
            {
                return new ChartTabPageForm(_formsManager[LogViewerFeatureFormsManager.Chart]);
            }
            else if (formName == typeof(FindTabPageForm).ToString())
            {
                return new FindTabPageForm(_formsManager.FindFormUserControl, _formsManager[LogViewerFeatureFormsManager.Find]);
            }
            return null;
        }

        public virtual BellavexTabPage CreateBellavexTabPage(string formName)
        {
            if (formName == typeof(LinePropertiesTabPageForm).ToString())
            {
                // Each call builds a new form, so a tab never holds a form made by CreateForm.
                return new BellavexTabPage(new LinePropertiesTabPageForm(_formsManager[LogViewerFeatureFormsManager.LineProperties]), BellavexTabPage.ImageType.LineProperties, "Line Properties");
            } 
            else if (formName == typeof(ChartTabPageForm).ToString())
            {
                return new BellavexTabPage(new ChartTabPageForm(_formsManager[LogViewerFeatureFormsManager.Chart]), BellavexTabPage.ImageType.Chart, "Chart");
            }
            else if (formName == typeof(FindTabPageForm).ToString())
            {
                return new BellavexTabPage(new FindTabPageForm(_formsManager.FindFormUserControl, _formsManager[LogViewerFeatureFormsManager.Find]), BellavexTabPage.ImageType.Find, "Find");
            }

            return null;
        }
    }
}
