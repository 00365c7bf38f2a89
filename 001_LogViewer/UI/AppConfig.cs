/*
 * Keeps the log viewer's settings in one lazily created shared object backed by an XML file in the
 * user's local application data folder: app preferences, a default configuration name, a list of
 * log file configurations and a list of filter sets. The first read of Instance builds the object
 * and calls XmlRead, which loads the main file or, if that is missing or empty, its ".backup"
 * copy, and then appends a "<Blank>" log configuration. The Set and Remove methods replace entries
 * by case-insensitive name and call XmlWrite, which copies the current file to ".backup" and then
 * rewrites the whole file. Read and write errors are logged through NLog and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Configuration;

using NLog;

using Bellavex.LogParser;

namespace TelsaRio.UI
{
    /// <summary>
    /// App configuration
    /// </summary>
    class AppConfig
    {
        /// <summary>
        /// Joined to the application data folder in the constructor to form _configFile, which
        /// every read and write uses.
        /// </summary>
        string _configFileName = "AppConfig.xml";
        string _configFile = "";
        /// <summary>
        /// Filled by XmlRead from the DefaultConfig element and written back under the same element
        /// by XmlWrite.
        /// </summary>
        string _defaultConfigName = "";
        private AppPreferencesConfig _appSettingsConfig = new AppPreferencesConfig();
        /// <summary>
        /// Handed out by reference through LogConfigList. After XmlRead and after every
        /// RemoveLogFileConfig it holds exactly one "&lt;Blank&gt;" entry.
        /// </summary>
        private List<Bellavex.LogParser.Config> _logConfigList = new List<Bellavex.LogParser.Config>();
        private List<FilterSet> _filterSetList = new List<FilterSet>();

        /// <summary>
        /// Constructor
        /// </summary>
        private AppConfig()
        {
            // The path is built with backslash separators.
            String appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                + "\\Bellavex\\LogViewer";
            // CreateDirectory does nothing when the folder already exists, so XmlWrite can always
            // create the file inside it.
            Directory.CreateDirectory(appDataFolder);

            _configFile = appDataFolder + "\\" + _configFileName;
        }

        #region reader/writer

        /// <summary>
        /// Instance of this class.
        /// </summary>
        public static AppConfig Instance
        {
            get
            {
                // The lock stops two threads on first access from each building and loading their
                // own instance.
                lock (_lockObject)
                {
                    if (_instance == null)
                    {
                        _instance = new AppConfig();
                        // _instance is assigned before XmlRead on purpose. XmlRead calls
                        // AddEmptyLogFileConfig, which reads Instance again on the same thread.
                        // The lock is re-entrant there and now finds a non-null instance. If the
                        // assignment came after XmlRead, that inner call would build yet another
                        // instance and recurse.
                        _instance.XmlRead();
                    }

                    return _instance;
                }
            }
        }

        #endregion

        #region AppSettingsConfig

        /// <summary>
        /// Get the app settings configuration.
        /// </summary>
        public AppPreferencesConfig AppSettingsConfig
        {
            get { return _appSettingsConfig; }
        }

        #endregion

        #region LogFileConfig

        /// <summary>
        /// Get or set the default configuration name.
        /// </summary>
        public string DefaultConfigName
        {
            get
            {
                return _defaultConfigName;
            }
            set
            {
                _defaultConfigName = value;
            }
        }

        /// <summary>
        /// Get the default log file configuration.
        /// </summary>
        /// <returns></returns>
        public Bellavex.LogParser.Config GetDefaultLogFileConfig()
        {
            // Goes through the shared instance rather than this, which is the same object once
            // Instance has been used.
            return GetLogFileConfig(Instance.DefaultConfigName);
        }

        /// <summary>
        /// Get a log file configuration by configuration name.
        /// </summary>
        /// <param name="configName">Configuration name.</param>
        /// <returns>Log file configuration or null.</returns>
        public Bellavex.LogParser.Config GetLogFileConfig(string configName)
        {
            Bellavex.LogParser.Config lfc = null;

            foreach (Bellavex.LogParser.Config l in _logConfigList)
            {
                // Uses a case-sensitive match and returns the first hit, or null when no name
                // matches. The removal methods, by contrast, compare case-insensitively.
                if (l.ConfigurationName == configName)
                {
                    lfc = l;
                    break;
                }
            }

            return lfc;
        }

        /// <summary>
        /// Remove existing blank configuration and add a new one.
        /// </summary>
        public void AddEmptyLogFileConfig()
        {
            // Remove any "blank" configurations
            for ( int i = _logConfigList.Count-1; i >= 0; i-- )
            {
                // Walks backwards so that removing an entry does not shift the items still to be
                // checked.
                Bellavex.LogParser.Config l = _logConfigList[i];
                // Ignores case, so an entry named "<blank>" is removed as well.
                if (String.Compare(l.ConfigurationName, "<Blank>", true) == 0)
                {
                    _logConfigList.Remove(l);
                }
            }

            // Add a new blank configuration
            _logConfigList.Add(new Bellavex.LogParser.Config("<Blank>", 1, Instance.AppSettingsConfig.DefaultDateFormat));
        }

        /// <summary>
        /// Remove the log file configuration with the given configuration name.
        /// </summary>
        /// <param name="configurationName"></param>
        public void RemoveLogFileConfig(String configurationName)
        {
            // Remove configurations with the given name
            for (int i = _logConfigList.Count - 1; i >= 0; i--)
            {
                Bellavex.LogParser.Config l = _logConfigList[i];
                if (String.Compare(l.ConfigurationName, configurationName, true) == 0)
                {
                    _logConfigList.Remove(l);
                }
            }

            // The file is saved while the old "<Blank>" entry is still in the list. The blank is
            // then replaced by a fresh one added at the end of the list.
            XmlWrite();

            AddEmptyLogFileConfig();
        }


        /// <summary>
        /// Get all the log file configuration objects.
        /// </summary>
        public List<Bellavex.LogParser.Config> LogConfigList
        {
            get
            {
                return _logConfigList;
            }
        }

        /// <summary>
        /// Set a log file configuration in the list of log file configurations.
        /// </summary>
        /// <param name="logFileConfig"></param>
        public void SetLogFileConfig(Bellavex.LogParser.Config logFileConfig, Boolean defaultConfig)
        {
            // Example: with the list [A, <Blank>], setting B first removes any B, saves and
            // re-adds the blank, giving [A, <Blank>]. It then appends a new Config built from B,
            // giving [A, <Blank>, B], and saves again. The file is written twice and new entries
            // land after the blank.
            RemoveLogFileConfig(logFileConfig.ConfigurationName);
            // A new Config object is built from the argument, so the list does not hold the
            // caller's instance.
            _logConfigList.Add(new Bellavex.LogParser.Config(logFileConfig));

            if (defaultConfig)
            {
                // Set before the final XmlWrite so that the new default name is saved.
                DefaultConfigName = logFileConfig.ConfigurationName;
            }

            XmlWrite();
        }

        #endregion

        #region FilterSet

        /// <summary>
        /// Get a filter set by name.
        /// </summary>
        /// <param name="filterSetName"></param>
        /// <returns></returns>
        public FilterSet GetFilterSet(String filterSetName)
        {
            FilterSet fs = null;

            foreach (FilterSet f in _filterSetList)
            {
                // Case-sensitive. Returns null when no filter set has the name.
                if (f.Name == filterSetName)
                {
                    fs = f;
                    break;
                }
            }

            return fs;
        }

        /// <summary>
        /// Remove an existing filter set 
        /// </summary>
        /// <param name="filterSetName"></param>
        public void RemoveFilterSet(String filterSetName)
        {
            // Remove existing filter sets with the same name
            for (int i = _filterSetList.Count - 1; i >= 0; i--)
            {
                FilterSet f = _filterSetList[i];
                if (String.Compare(f.Name, filterSetName, true) == 0)
                {
                    // Removes every name that matches case-insensitively, walking backwards for
                    // the same reason as the configuration loops.
                    _filterSetList.Remove(f);
                }
            }

            // Saves right away. When called from SetFilterSet, the file is written once here and
            // again after the new set is added.
            XmlWrite();
        }

        /// <summary>
        /// Get the list of filter sets.
        /// </summary>
        public List<FilterSet> FilterSetList
        {
            get
            {
                return _filterSetList;
            }
        }

        /// <summary>
        /// Set a filter set in the list of filter sets.
        /// </summary>
        /// <param name="filterSet"></param>
        public void SetFilterSet(FilterSet filterSet)
        {
            RemoveFilterSet(filterSet.Name);

            // The list gets its own FilterSet built from the argument, appended at the end.
            _filterSetList.Add(new FilterSet(filterSet));

            XmlWrite();
        }

        #endregion

        #region xmlConfig


        /// <summary>
        /// Reads a separate file with the same layout as the main one and returns only the first
        /// entry under Config/LogFileConfigList, without adding it to the list. Returns null when
        /// the file is missing, empty or holds no such list, or when loading fails.
        /// </summary>
        public Bellavex.LogParser.Config LoadConfigFromXMLFile(string fileToLoad)
        {
            Bellavex.LogParser.Config logFileConfig = null;

            try
            {
                FileInfo fi = new FileInfo(fileToLoad);
                if (fi.Exists && fi.Length > 0)
                {
                    XmlNode node = null;
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, the document does not fetch external resources such as
                    // DTDs while loading.
                    doc.XmlResolver = null;
                    doc.Load(fileToLoad);

                    // The path is relative to the document, so the root element must be named
                    // Config.
                    if ((node = doc.SelectSingleNode(_nodeConfig + "/" + _nodeLogFileConfigList)) != null)
                    {
                        foreach (XmlNode cNode in node)
                        {
                            logFileConfig = new Bellavex.LogParser.Config();
                            logFileConfig.XmlRead(cNode);
                            // Stops after the first child, so any further entries in the file are
                            // ignored.
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.Error("Error reading custom file: " + ex.ToString());
            }

            return logFileConfig;
        }

        /// <summary>
        /// Read an XML configuration.
        /// </summary>
        public void XmlRead()
        {
            try
            {
                String configFileToRead = "";

                FileInfo fi = new FileInfo(_configFile);
                // A zero-length main file counts as missing, so a truncated file falls back to the
                // backup.
                if (fi.Exists && fi.Length > 0)
                {
                    configFileToRead = _configFile;
                }
                else
                {
                    fi = new FileInfo(_configFile + ".backup");
                    if (fi.Exists && fi.Length > 0)
                    {
                        configFileToRead = _configFile + ".backup";
                    }
                }

                if (!string.IsNullOrEmpty(configFileToRead))
                {
                    XmlNode node = null;
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(configFileToRead);

                    // App preferences parse their own part of the same document, given the root
                    // node name.
                    AppSettingsConfig.XmlRead(doc, _nodeConfig);

                    if ((node = doc.SelectSingleNode(_nodeConfig)) != null)
                    {
                        XmlHelper.FirstChildValue(node, _nodeDefaultConfig, ref _defaultConfigName);
                    }

                    Bellavex.LogParser.Config logFileConfig = null;
                    // Both lists are cleared only when a file was found to load. Otherwise they
                    // keep their current contents.
                    _logConfigList.Clear();
                    if ((node = doc.SelectSingleNode(_nodeConfig + "/" + _nodeLogFileConfigList)) != null)
                    {
                        // Each child of the list element becomes one Config, in file order.
                        foreach (XmlNode cNode in node)
                        {
                            logFileConfig = new Bellavex.LogParser.Config();
                            logFileConfig.XmlRead(cNode);

                            _logConfigList.Add(logFileConfig);
                        }
                    }

                    FilterSet filterSet = null;
                    _filterSetList.Clear();
                    if ((node = doc.SelectSingleNode(_nodeConfig + "/" + _nodeFilterSetList)) != null)
                    {
                        foreach (XmlNode cNode in node)
                        {
                            // Each child of FilterSetList becomes one FilterSet, in file order.
                            filterSet = new FilterSet();
                            filterSet.XmlRead(cNode);

                            _filterSetList.Add(filterSet);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.Error("Error occurred saving config file: " + ex.ToString());
            }

            // A separate try, so the "<Blank>" entry is still added when reading fails or no file
            // exists.
            try
            {
                // Add an extra blank configuration to the file for easy access
                AddEmptyLogFileConfig();
            }
            catch (Exception)
            {
                m_logger.Error("Error occurred adding an empty log file config object.");
            }
        }

        /// <summary>
        /// Write the configuration file.
        /// </summary>
        public void XmlWrite()
        {
            try
            {
                FileInfo fi = new FileInfo(_configFile);
                if (fi.Exists && fi.Length > 0)
                {
                    // A backup is made only from a non-empty file, so an empty main file never
                    // replaces a good backup. Passing true overwrites the previous backup.
                    File.Copy(_configFile, _configFile + ".backup", true);
                }

                // Opening the writer truncates the existing file. A null encoding makes the writer
                // use UTF-8.
                XmlTextWriter writer = new XmlTextWriter(_configFile, null);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteComment("Log Viewer XML configuration settings.");
                // No end tag for Config is written in this method. writer.Close ends any elements
                // still open.
                AppSettingsConfig.XmlWrite(writer, _nodeConfig);

                writer.WriteStartElement(_nodeDefaultConfig);
                writer.WriteString(_defaultConfigName);
                writer.WriteEndElement();

                writer.WriteStartElement(_nodeLogFileConfigList);
                foreach (Bellavex.LogParser.Config lfc in LogConfigList)
                {
                    // Each entry is wrapped in its own element, and XmlRead hands each such child
                    // to Config.XmlRead.
                    writer.WriteStartElement(_nodeLogFileConfig);
                    lfc.XmlWrite(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

                writer.WriteStartElement(_nodeFilterSetList);
                foreach (FilterSet fc in FilterSetList)
                {
                    // Filter sets get the same wrapping, read back child by child through
                    // FilterSet.XmlRead.
                    writer.WriteStartElement(_nodeFilterSetConfig);
                    fc.XmlWrite(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

                writer.Close();
            }
            catch (Exception ex)
            {
                m_logger.Error("Error occurred saving config file: " + ex.ToString());
            }
        }

        #endregion

        #region private members

        private static AppConfig _instance = null;
        /// <summary>
        /// Guards only the creation of the shared instance. The list operations take no lock.
        /// </summary>
        private static readonly object _lockObject = new object();
        private static Logger m_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// These element names are shared by XmlRead, XmlWrite and LoadConfigFromXMLFile. Changing
        /// one stops existing files from loading into that section.
        /// </summary>
        private static string _nodeConfig = "Config";
        private static string _nodeLogFileConfigList = "LogFileConfigList";                
        private static string _nodeLogFileConfig = "LogFileConfig";
        private static string _nodeFilterSetList = "FilterSetList";
        private static string _nodeFilterSetConfig = "FilterSetConfig";
        private static string _nodeDefaultConfig = "DefaultConfig";

        #endregion

    }
}
