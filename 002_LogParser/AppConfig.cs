/*
 * AppConfig keeps user preferences, parser definitions, filter sets and highlight sets in one
 * shared instance, saved as a single XML file under the local application data folder. The first
 * call to Instance builds the object and loads the file. It reads the main file or, if that is
 * missing or empty, its ".backup" copy, and rebuilds each list from the child nodes of its
 * element. XmlWrite first copies a non-empty current file to the backup and then rewrites the
 * file. It writes preferences, the default parser name, parsers, filter sets and highlights, in
 * that order. After every load attempt, whether or not a file was read, XmlRead calls
 * AddEmptyParserDef.
 */
using System;
using System.IO;

using NLog;

namespace Bellavex.LogParser
{
    /// <summary>
    /// Each application restart, load/save user settings.
    /// </summary>
    public class AppConfig
    {
        // Simple app config management.
        const string AppPreferencesFileName = "AppConfig.xml";
        public const string NodeConfig = "Config";
        public const string NodeParserDefinitions = "LogFileConfigList";
        const string NodeParserDefinition = "LogFileConfig";
        const string NodeFilterSetList = "FilterSetList";
        const string NodeFilterSetConfig = "FilterSetConfig";
        const string NodeHighlightsList = "HighlightsList";
        const string NodeHighlightsConfig = "HighlightsConfig";
        const string NodeDefaultConfig = "DefaultConfig";
        const string NodeFilterItemsSetList = "FilterItemsSetList";

        /// <summary>
        /// The FilterSets property has no setter, so every caller gets this same object, and
        /// XmlRead refills its list in place.
        /// </summary>
        IFilterSets _filterSets = new FilterSets<FilterSet>();

        /// <summary>
        /// Builds the folder path as LocalApplicationData\Gamut\LogViewer, for example under the
        /// current user's local profile.
        /// </summary>
        public static string AppPreferencesFolder()
        {
            return Path.Combine(Environment.GetFolderPath(
                Environment.SpecialFolder.LocalApplicationData), "Gamut", "LogViewer");
        }
        /// <summary>
        /// The backup path is this path with ".backup" added, as in AppConfig.xml.backup.
        /// </summary>
        public static string AppPreferencesFile
        {
            get
            {
                return Path.Combine(AppPreferencesFolder(), AppPreferencesFileName);
            }
        }

        /// <summary>
        /// Private, so the object can only be created through Instance. CreateDirectory leaves an
        /// existing folder unchanged, and it ensures XmlWrite can create the file later.
        /// </summary>
        private AppConfig()
        {
            this.AppPreferencesConfig = new AppPreferencesConfig();
            
            this.HighlightSets = new HighlightSets();
            this.ParserDefinitions = new ParserDefinitions();

            Directory.CreateDirectory(AppPreferencesFolder());
        }

        public bool AllowAdvancedFiltering
        {
            get;
            set;
        }
        public AppPreferencesConfig AppPreferencesConfig { get; private set; }
        public HighlightSets HighlightSets { get; private set; }
        public ParserDefinitions ParserDefinitions { get; private set; }
        public IFilterSets FilterSets { get { return _filterSets; } }

        static AppConfig _instance = null;
        static readonly object _lockObject = new object();
        static Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Clears the instance without taking the lock. The next access to Instance then builds a
        /// new object and reads the file from disk again.
        /// </summary>
        public static void ResetForUnitTestingOnly()
        {
            _instance = null;
        }
        public static AppConfig Instance
        {
            get
            {
                // XmlRead runs inside the lock, so a second thread waits until loading has
                // finished instead of seeing half-filled lists.
                lock (_lockObject)
                {
                    if (_instance == null)
                    {
                        _instance = new AppConfig();
                        _instance.XmlRead();
                    }
                    return (_instance);
                }
            }
        }

        public void XmlRead()
        {
            try
            {
                //Try the real file first, then try the backup.
                string preferencesFileName = "";
                // A main file of zero length counts as absent, so the backup is used. If neither
                // file has content, nothing is read and the lists stay as the constructor made
                // them.
                FileInfo info = new FileInfo(AppPreferencesFile);
                if (info.Exists && info.Length > 0)
                {
                    preferencesFileName = AppPreferencesFile;
                }
                else
                {
                    info = new FileInfo(AppPreferencesFile + ".backup");
                    if (info.Exists && info.Length > 0)
                    {
                        preferencesFileName = AppPreferencesFile + ".backup";
                    }
                }
                if (!string.IsNullOrEmpty(preferencesFileName))
                {
                    System.Xml.XmlNode nodeConfig = null;
                    System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                
                    // Load throws on unreadable XML before any list is cleared, so the catch below
                    // leaves the earlier contents in place.
                    xmlDoc.Load(preferencesFileName);

                    //XmlRead AppPreferencesConfig.
                    this.AppPreferencesConfig.XmlRead(xmlDoc,NodeConfig);

                    if ((nodeConfig = xmlDoc.SelectSingleNode(NodeConfig)) != null)
                    {
                       this.ParserDefinitions.DefaultParserName
                             = XmlHelper.FirstChildValue(nodeConfig, NodeDefaultConfig, this.ParserDefinitions.DefaultParserName);
                    }
                    // Clearing first means a second call to XmlRead replaces the parsers instead
                    // of appending to them. Every child node of the list element becomes one
                    // ParserDefinition, whatever its element name.
                    this.ParserDefinitions.Parsers.Clear();
                    if ((nodeConfig = xmlDoc.SelectSingleNode(NodeConfig + "/" + NodeParserDefinitions)) != null)
                    {
                        foreach (System.Xml.XmlNode node in nodeConfig)
                        {
                            ParserDefinition parserDef = new ParserDefinition();
                            parserDef.XmlRead(node);
                            this.ParserDefinitions.Parsers.Add(parserDef);
                        }
                    }
                    // Same clear-then-refill pattern for filter sets, with one FilterSet per child
                    // node.
                    _filterSets.FilterSetList.Clear();
                    if ((nodeConfig = xmlDoc.SelectSingleNode(NodeConfig + "/" + NodeFilterSetList)) != null)
                    {
                        foreach (System.Xml.XmlNode node in nodeConfig)
                        {
                            FilterSet filterSet = new FilterSet();
                            filterSet.XmlRead(node);
                            _filterSets.FilterSetList.Add(filterSet);
                        }
                    }

                    //XmlRead the highlight definitions.
                    this.HighlightSets.HighlightsSetList.Clear();
                    if ((nodeConfig = xmlDoc.SelectSingleNode(NodeConfig + "/" + NodeHighlightsList)) != null)
                    {
                        foreach (System.Xml.XmlNode node in nodeConfig)
                        {
                            HighlightSet highlightSet = new HighlightSet();
                            highlightSet.XmlRead(node);
                            this.HighlightSets.HighlightsSetList.Add(highlightSet);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the rest of the load. Lists that were already refilled keep
                // their new contents, and later lists keep their old ones.
                _logger.Error(@"Error occurred loading the application settings file: " + ex.ToString());
            }
            try
            {
                // Has its own try, so it runs even when loading failed or no file existed, and its
                // failure is logged on its own.
                this.ParserDefinitions.AddEmptyParserDef();
            }
            catch (Exception)
            {
                _logger.Error(@"Error occurred adding an empty parser definition.");
            }
        }

        public void XmlWrite()
        {
            System.Xml.XmlTextWriter writer = null;
            try
            {
                //Backup the old file.
                FileInfo info = new FileInfo(AppPreferencesFile);
                if (info.Exists && info.Length > 0)
                {
                    // The copy overwrites any older backup. It is skipped when the current file is
                    // empty, so an empty file never replaces a good backup.
                    System.IO.File.Copy(AppPreferencesFile,AppPreferencesFile + ".backup",true);
                }
                // With a null encoding, XmlTextWriter writes UTF-8.
                writer = new System.Xml.XmlTextWriter(AppPreferencesFile, null);

                writer.Formatting = System.Xml.Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteComment("Log Viewer XML application settings.");

                //XmlWrite AppPreferencesConfig.
                this.AppPreferencesConfig.XmlWrite(writer, NodeConfig);


                // XmlRead looks these elements up as Config/DefaultConfig,
                // Config/LogFileConfigList and so on. They must therefore be written inside the
                // Config element that AppPreferencesConfig.XmlWrite starts.
                writer.WriteStartElement(NodeDefaultConfig);
                writer.WriteString(this.ParserDefinitions.DefaultParserName);
                writer.WriteEndElement();

                writer.WriteStartElement(NodeParserDefinitions);
                foreach (ParserDefinition parserDef in this.ParserDefinitions.Parsers)
                {
                    writer.WriteStartElement(NodeParserDefinition);
                    parserDef.XmlWrite(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

                writer.WriteStartElement(NodeFilterSetList);
                // Errors while writing filter sets are ignored, and writing continues with the
                // closing FilterSetList element and the highlights.
                try
                {
                    foreach (FilterSet filterSet in _filterSets.FilterSetList)
                    {
                        writer.WriteStartElement(NodeFilterSetConfig);
                        filterSet.XmlWrite(writer);
                        writer.WriteEndElement();
                    }
                }
                catch (Exception)
                {
                }
                writer.WriteEndElement();

                writer.WriteStartElement(NodeHighlightsList);
                foreach (HighlightSet highlightSet in this.HighlightSets.HighlightsSetList)
                {
                    writer.WriteStartElement(NodeHighlightsConfig);
                    highlightSet.XmlWrite(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            catch (Exception ex)
            {
                _logger.Error(@"Error occurred saving config file: " + ex.ToString());
            }
            finally
            {
                // Closes the file even after an error. A partly written file can remain, while the
                // backup from this call holds the previous contents.
                if (writer != null)
                    writer.Close();
            }
        }
    }
}
