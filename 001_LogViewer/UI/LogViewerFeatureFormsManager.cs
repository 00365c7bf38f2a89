/*
 * Keeps a registry of feature-form controllers keyed by name, alongside the tab control that hosts
 * feature pages. SavePreferences records which feature forms are hosted on tab pages as flags in
 * AppConfig, and ShowSavedTabPages later reads those flags to show the matching registered
 * controllers. Controllers must therefore be added with Add before ShowSavedTabPages runs, or they
 * are skipped. UpdateFeatureContents passes log changes to every registered controller, and the
 * Modeless overloads read and write per-form preferences chosen by form type name.
 */
using Bellavex.LogParser;
using System.Collections.Generic;

namespace TelsaRio.UI
{
    public class LogViewerFeatureFormsManager : ILogViewerFeatureFormsManager
    {
        /// <summary>
        /// These names are the keys ShowSavedTabPages looks up in _featureForms, so a controller is
        /// only restored from preferences if it is added under the exact matching string.
        /// </summary>
        public static string FolderWatcher = "FolderWatcher";
        public static string LineProperties = "LineProperties";
        public static string Chart = "Chart";
        public static string Find = "Find";
        public static string FindResults = "FindResults";

        // feature forms
        protected Dictionary<string, ILogViewerFeatureFormController> _featureForms
          = new Dictionary<string, ILogViewerFeatureFormController>();

        // tabpages control for feature pages
        protected BellavexTabControl _bellavexTabControlFeatures;

        // created on first use
        private FindFormUserControl _findFormUserControl;

        #region
        // Member functions
        public LogViewerFeatureFormsManager( BellavexTabControl bellavexTabControlFeatures )
        {
            // May be null, in which case SavePreferences returns without writing any preference.
            _bellavexTabControlFeatures = bellavexTabControlFeatures;
        }

        #region Properties
        public FindFormUserControl FindFormUserControl
        {
            get
            {
                // Created on the first get and reused on every later get, so each manager owns at
                // most one instance.
                if( _findFormUserControl == null )
                {
                    _findFormUserControl = new FindFormUserControl();
                }

                return _findFormUserControl;
            }
        }
        #endregion

        public virtual void SavePreferences()
        {
            if( _bellavexTabControlFeatures == null )
            {
                return;
            }

            // Every flag starts false, so a feature with no hosted tab page is saved as hidden.
            bool savedFind = false;
            bool savedFindResults = false;
            bool savedLine = false;
            bool savedChart = false;

            // Features are recognised by the runtime type of the hosted form, not by registry
            // name, and pages hosting any other form type leave the flags unchanged.
            foreach( BellavexTabPage page in _bellavexTabControlFeatures.TabPages )
            {
                if( page.Form is FindTabPageForm )
                {
                    savedFind = true;
                }
                else if( page.Form is LinePropertiesTabPageForm )
                {
                    savedLine = true;
                }
                else if( page.Form is ChartTabPageForm )
                {
                    savedChart = true;
                }

            }

            AppConfig.Instance.AppPreferencesConfig.ShowTabLine = savedLine;
            AppConfig.Instance.AppPreferencesConfig.ShowTabFind = savedFind;
            AppConfig.Instance.AppPreferencesConfig.ShowTabFindResults = savedFindResults;
            AppConfig.Instance.AppPreferencesConfig.ShowTabChart = savedChart;
        }

        public void Add(
              string name
            , ILogViewerFeatureFormController manager
            )
        {
            // Dictionary.Add throws ArgumentException on a duplicate key, so each name can be
            // registered only once.
            _featureForms.Add(
                  name
                , manager
                );
        }

        public ILogViewerFeatureFormController this[ string name ]
        {
            get
            {
                // An unknown name yields null instead of a KeyNotFoundException, so callers must
                // check the result.
                if( !_featureForms.ContainsKey( name ) )
                {
                    return null;
                }

                return _featureForms[name];
            }
        }

        // Shows the available tab features that were open at shutdown
        public void ShowSavedTabPages()
        {
            // A feature is shown only when its preference flag is set and a controller is
            // registered under its name. The calls run in order: Find, FindResults,
            // LineProperties, Chart, then FolderWatcher.
            if(
                  AppConfig.Instance.AppPreferencesConfig.ShowTabFind
                &&_featureForms.ContainsKey( Find )
                )
            {
                _featureForms[Find].Show();
            }

            if(
                  AppConfig.Instance.AppPreferencesConfig.ShowTabFindResults
                && _featureForms.ContainsKey( FindResults )
                )
            {
                _featureForms[FindResults].Show();
            }

            if(
                  AppConfig.Instance.AppPreferencesConfig.ShowTabLine
                && _featureForms.ContainsKey( LineProperties )
                )
            {
                _featureForms[LineProperties].Show();
            }

            if(
                  AppConfig.Instance.AppPreferencesConfig.ShowTabChart
                && _featureForms.ContainsKey( Chart )
                )
            {
                _featureForms[Chart].Show();
            }

            if(
                  AppConfig.Instance.AppPreferencesConfig.ShowTabFolderWatcher
                && _featureForms.ContainsKey( FolderWatcher )
                )
            {
                _featureForms[FolderWatcher].Show();
            }

        }

        // Refreshes any tabpage features forms with log file changes
        public void UpdateFeatureContents()
        {
            // Controllers are called in dictionary enumeration order, and adding a controller from
            // inside UpdateContents would make the enumeration throw InvalidOperationException.
            foreach( KeyValuePair<string, ILogViewerFeatureFormController> kvp in _featureForms )
            { 
                kvp.Value.UpdateContents();
            }
        }

        public virtual bool Modeless( string name )
        {
            // The name is compared with the type's namespace-qualified name from ToString. Any
            // name that is not one of the three form types reports modeless as true.
            if( name == typeof( LinePropertiesTabPageForm ).ToString() )
            {
                return AppConfig.Instance.AppPreferencesConfig.ModelessLine;
            }
            else if( name == typeof( ChartTabPageForm ).ToString() )
            {
                return AppConfig.Instance.AppPreferencesConfig.ModelessChart;
            }
            else if( name == typeof( FindTabPageForm ).ToString() )
            {
                return AppConfig.Instance.AppPreferencesConfig.ModelessFind;
            }

            return true;
        }

        public virtual bool Modeless( string name, bool value )
        {
            // Only the three known form types store the value, and other names are ignored. The
            // method returns true in every case, so the result says nothing about whether anything
            // was stored.
            if( name == typeof( LinePropertiesTabPageForm ).ToString() )
            {
                AppConfig.Instance.AppPreferencesConfig.ModelessLine = value;
            }
            else if( name == typeof( ChartTabPageForm ).ToString() )
            {
                AppConfig.Instance.AppPreferencesConfig.ModelessChart = value;
            }
            else if( name == typeof( FindTabPageForm ).ToString() )
            {
                AppConfig.Instance.AppPreferencesConfig.ModelessFind = value;
            }

            return true;
        }

        #endregion
    }
}
