/*
 * Keeps display flags, row colors, editor, date-format and encoding strings, and four lists
 * (recently used files, filters, highlights, open files), fills them with defaults in the
 * constructor, and round-trips them through XML. XmlRead looks up each setting by XPath under
 * parentNode/UI and overwrites a property only when its element exists and has content, so
 * anything absent keeps its current value. XmlWrite emits the same element names inside one UI
 * element, with booleans as 1 or 0 and colors as signed ARGB integers. The two MRU update methods
 * drop filter and highlight names that AppConfig.Instance no longer resolves, then ask
 * AppConfig.Instance to save. Equality compares every setting and list element by element. Both
 * XML methods catch any exception and only log it through NLog.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Xml;
using NLog;

namespace Bellavex.LogParser {
    /// <summary>
    /// Mutable preferences holder. It is built with defaults and then overwritten by XmlRead, and
    /// the nested HighlightSet and SeverityFilters read and write their own XML inside the UI
    /// element.
    /// </summary>
    public class AppPreferencesConfig {
        /// <summary>
        /// XmlRead and XmlWrite report failures only through this logger and never rethrow, so
        /// callers get no signal that a read or write stopped partway.
        /// </summary>
        private static Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// These constants are the XML element names shared by XmlRead and XmlWrite. Changing one
        /// changes the file format, and files written with the old name will no longer supply that
        /// setting, which then keeps its current value. Element names do not always match property
        /// names: NodeShowTabFolderWatcher is written as ShowFolderWatcher, NodeFullPath as
        /// DisplayFullPath and NodeTooltipPopups feeds DisplayGridToolstripPopups.
        /// </summary>
        private const string NodeSchema = "Schema";
        /// <summary>
        /// Every scalar setting and every list is read from and written under this single element
        /// beneath parentNode.
        /// </summary>
        private const string NodeUI = "UI";
        private const string NodeColorOddRows = "ColorOddRows";
        private const string NodeColorEvenRows = "ColorEvenRows";
        private const string NodeMRUList = "MRUList";
        private const string NodeFiltersMRUList = "FiltersMRUList";
        private const string NodeHighlightsMRUList = "HighlightsMRUList";
        /// <summary>
        /// Each list entry is wrapped in its own element with this name. XmlRead does not check the
        /// name; it takes the text of every child of the list element.
        /// </summary>
        private const string NodeValue = "Value";
        private const string NodeTooltipPopups = "TooltipPopups";
        private const string NodeFullPath = "DisplayFullPath";
        private const string NodeAlwaysOnTop = "AlwaysOnTop";
        private const string NodeWhitespace = "Whitespace";
        private const string NodeAllowRowHeightResizing = "AllowRowHeightResizing";
        private const string NodeLineNumbers = "LineNumbers";
        private const string NodeGridLines = "GridLines";
        private const string NodeDeltaColumn = "DeltaColumn";
        private const string NodeOpenLastFile = "OpenLastFile";
        private const string NodeOpenFilesList = "OpenFiles";
        private const string NodeLastOpenDir = "LastOpenDir";
        private const string NodeFileMonitoringEnabled = "FileMonitoringEnabled";
        private const string NodeMoveToLastLineEnabled = "MoveToLastLineEnabled";
        private const string NodeDefaultDateFormat = "DefaultDateFormat";
        private const string NodeEditor = "Editor";
        private const string NodeShowTabLine = "ShowTabLine";
        private const string NodeShowTabFind = "ShowTabFind";
        private const string NodeShowTabFindResults = "ShowTabFindResults";
        private const string NodeShowTabChart = "ShowTabChart";
        private const string NodeModelessChart = "ModelessChart";
        private const string NodeShowTabFolderWatcher = "ShowFolderWatcher";
        private const string NodeModelessFolderWatcher = "ModelessFolderWatcher";
        private const string NodeModelessLine = "ModelessLine";
        private const string NodeModelessFind = "ModelessFind";
        private const string NodeModelessFindResults = "ModelessFindResults";
        private const string NodeSplitterDistance = "SplitterDistance";
        private const string NodeFontName = "FontName2";
        private const string NodeFontSize = "FontSize";
        private const string NodeFontStyle = "FontStyle";
        private const string NodeEncoding = "Encoding";

        /// <summary>
        /// Read from the Schema child directly under parentNode by passing it by ref to
        /// XmlHelper.FirstChildValue, and written back unchanged; nothing here branches on it.
        /// </summary>
        private int _schema = 1;
        /// <summary>
        /// Only the constructor assigns these list and nested objects, so references held elsewhere
        /// stay valid across XmlRead, which clears and refills the same instances.
        /// </summary>
        public MostRecentlyUsedList FilesMRUList { get; private set; }
        public MostRecentlyUsedList FiltersMRUList { get; private set; }
        public MostRecentlyUsedList HighlightsMRUList { get; private set; }
        public HighlightSet HighlightSetActive { get; private set; }
        /// <summary>
        /// Untyped list. XmlWrite's foreach casts every item to string, so storing anything else
        /// makes the write throw; the exception is then logged and the rest of the output is
        /// skipped.
        /// </summary>
        public ArrayList OpenFileList { get; private set; }
        public SeverityFilters SeverityFilters { get; private set; }

        /// <summary>
        /// Properties not set here start at type defaults: false for the remaining booleans and
        /// null for LastOpenDir and Encoding. XmlRead later overrides only the values whose
        /// elements it finds.
        /// </summary>
        public AppPreferencesConfig() {
            FilesMRUList = new MostRecentlyUsedList();
            FiltersMRUList = new MostRecentlyUsedList();
            HighlightsMRUList = new MostRecentlyUsedList();
            OpenFileList = new ArrayList();
            HighlightSetActive = new HighlightSet();
            SeverityFilters = new SeverityFilters();
            // A .NET custom date and time format with four fractional-second digits. XmlRead
            // replaces it only when the DefaultDateFormat element has text.
            DefaultDateFormat = "yyyy-MM-dd HH:mm:ss.ffff";
            Editor = string.Empty;
            ColorEvenRows = Color.White;
            ColorOddRows = Color.LightGray;
            ShowTabLine = true;
            ShowTabChart = true;
            ShowTabFind = true;
            ShowTabFolderWatcher = true;
            // Stored and compared as a plain integer. XmlRead copies whatever integer the file
            // holds without a range check.
            SplitterDistance = -1;
            DisplayLineNumbers = true;
            DisplayGridLines = true;
            DisplayDeltaColumn = true;
            DisplayWhitespace = false;
            AllowRowHeightResizing = true;
        }
        #region Auto Properties

        /// <summary>
        /// Colors are stored as ToArgb values. For example, Color.White is written as -1 and read
        /// back as Color.FromArgb(-1), which has the same ARGB value but is not the named color.
        /// </summary>
        public Color ColorEvenRows { get; set; }
        public Color ColorOddRows { get; set; }
        public bool DisplayWhitespace { get; set; }
        public bool AllowRowHeightResizing { get; set; }
        public bool DisplayLineNumbers { get; set; }
        public bool DisplayGridLines { get; set; }
        public bool DisplayDeltaColumn { get; set; }
        public bool DisplayGridToolstripPopups { get; set; }
        public bool DisplayFullPathInTitleBar { get; set; }
        public bool AlwaysOnTop { get; set; }
        public bool OpenLastFileOnStartup { get; set; }
        public bool FileMonitoringEnabled { get; set; }
        public bool MoveToLastLineEnabled { get; set; }
        public string LastOpenDir { get; set; }
        public string Encoding { get; set; }
        public string DefaultDateFormat { get; set; }
        public string Editor { get; set; }
        public bool ShowTabLine { get; set; }
        public bool ModelessFolderWatcher { get; set; }
        public bool ModelessLine { get; set; }
        public bool ShowTabFind { get; set; }
        public bool ShowTabFindResults { get; set; }
        public bool ModelessFind { get; set; }
        public bool ModelessFindResults { get; set; }
        public bool ModelessChart { get; set; }
        public bool ShowTabChart { get; set; }
        public bool ShowTabFolderWatcher { get; set; }
        public int SplitterDistance { get; set; }

        #endregion

        #region "update and compare mru lists"

        /// <summary>
        /// Removes every name for which AppConfig.Instance.FilterSets.GetFilterSet returns null,
        /// then saves the whole configuration through AppConfig.Instance.XmlWrite even if nothing
        /// was removed. Because any failed lookup drops the entry, calling this before the filter
        /// sets are loaded would empty the list.
        /// </summary>
        public void FiltersMRUUpdate() {
            foreach (string l in FiltersMRUList.CopyList) {
                if (AppConfig.Instance.FilterSets.GetFilterSet(l) == null) {
                    FiltersMRUList.RemoveItem(l);
                }
            }
            AppConfig.Instance.XmlWrite();
        }

        /// <summary>
        /// Same pruning for highlights: names unknown to
        /// AppConfig.Instance.HighlightSets.GetHighlightSet are removed, and the configuration is
        /// saved unconditionally.
        /// </summary>
        public void HighlightsMRUUpdate() {
            foreach (string l in HighlightsMRUList.CopyList) {
                if (AppConfig.Instance.HighlightSets.GetHighlightSet(l) == null) {
                    HighlightsMRUList.RemoveItem(l);
                }
            }
            AppConfig.Instance.XmlWrite();
        }

        /// <summary>
        /// Compares packed 32-bit ARGB values instead of Color equality, because Color's == also
        /// compares name and known-color state. Without this, Color.White and Color.FromArgb(-1),
        /// as produced by XmlRead, would count as different.
        /// </summary>
        private bool AreColorsEqual(Color left, Color right) {
            return left.ToArgb() == right.ToArgb();
        }

        /// <summary>
        /// Compares item by item on ToString results, so order matters: ["a","b"] and ["b","a"] are
        /// unequal. Two empty lists are equal, and a null item throws NullReferenceException.
        /// </summary>
        private bool AreListsEqual(ArrayList left, ArrayList right) {
            if (left.Count != right.Count) {
                return false;
            }

            for (int i = 0; i < left.Count; i++) {
                if (left[i].ToString() != right[i].ToString()) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Applies the same order-sensitive ToString rule to the CopyList contents. The same names
        /// in a different recency order therefore make two configs unequal.
        /// </summary>
        private bool AreMRUsEqual(MostRecentlyUsedList left, MostRecentlyUsedList right) {
            var leftList = left.CopyList;
            var rightList = right.CopyList;

            if (leftList.Count != rightList.Count) {
                return false;
            }

            for (int i = 0; i < leftList.Count; i++) {
                if (leftList[i].ToString() != rightList[i].ToString()) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The other argument must be non-null, which the object overload ensures before calling
        /// this. Strings compare with ordinal ==, so a null and an empty LastOpenDir differ.
        /// HighlightSetActive and SeverityFilters use their own types' == operators. A newly added
        /// property must also be added here, or changes to it will not register as a difference.
        /// </summary>
        protected bool Equals(AppPreferencesConfig other) {
            return
                AreColorsEqual(ColorEvenRows, other.ColorEvenRows) &&
                AreColorsEqual(ColorOddRows, other.ColorOddRows) &&
                DisplayWhitespace == other.DisplayWhitespace &&
                AllowRowHeightResizing == other.AllowRowHeightResizing &&
                DisplayLineNumbers == other.DisplayLineNumbers &&
                DisplayGridLines == other.DisplayGridLines &&
                DisplayDeltaColumn == other.DisplayDeltaColumn &&
                DisplayGridToolstripPopups == other.DisplayGridToolstripPopups &&
                DisplayFullPathInTitleBar == other.DisplayFullPathInTitleBar &&
                AlwaysOnTop == other.AlwaysOnTop &&
                OpenLastFileOnStartup == other.OpenLastFileOnStartup &&
                FileMonitoringEnabled == other.FileMonitoringEnabled &&
                MoveToLastLineEnabled == other.MoveToLastLineEnabled &&
                LastOpenDir == other.LastOpenDir &&
                Encoding == other.Encoding &&
                DefaultDateFormat == other.DefaultDateFormat &&
                Editor == other.Editor &&
                ShowTabLine == other.ShowTabLine &&
                ShowTabFolderWatcher == other.ShowTabFolderWatcher &&
                ModelessFolderWatcher == other.ModelessFolderWatcher &&
                ModelessLine == other.ModelessLine && ShowTabFind == other.ShowTabFind &&
                ShowTabFindResults == other.ShowTabFindResults &&
                ModelessFindResults == other.ModelessFindResults &&
                ModelessFind == other.ModelessFind &&
                ModelessChart == other.ModelessChart &&
                ShowTabChart == other.ShowTabChart &&
                SplitterDistance == other.SplitterDistance &&
                AreMRUsEqual(FilesMRUList, other.FilesMRUList) &&
                AreMRUsEqual(FiltersMRUList, other.FiltersMRUList) &&
                AreMRUsEqual(HighlightsMRUList, other.HighlightsMRUList) &&
                AreListsEqual(OpenFileList, other.OpenFileList) &&
                HighlightSetActive == other.HighlightSetActive &&
                SeverityFilters == other.SeverityFilters;
        }
        #endregion and
        #region equals and hashcode
        /// <summary>
        /// Returns false for null and true for the same reference. It requires an exact runtime
        /// type match, so a subclass instance never equals a base instance, and then compares field
        /// by field.
        /// </summary>
        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) {
                return false;
            }
            if (ReferenceEquals(this, obj)) {
                return true;
            }
            if (obj.GetType() != this.GetType()) {
                return false;
            }
            return Equals((AppPreferencesConfig)obj);
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        /// <summary>
        /// Delegates to static object.Equals, which is true for two nulls, false when only one is
        /// null, and otherwise calls the overridden Equals. Using == on the arguments here would
        /// recurse into this operator.
        /// </summary>
        public static bool operator ==(AppPreferencesConfig left, AppPreferencesConfig right) {
            return Equals(left, right);
        }

        public static bool operator !=(AppPreferencesConfig left, AppPreferencesConfig right) {
            return !(left == right);
        }
        #endregion

        #region methods - XmlRead, XmlWrite
        /// <summary>
        /// Each setting is found by the XPath parentNode/UI/Name, so element order in the file does
        /// not matter and unknown elements are ignored. A scalar is assigned only when its element
        /// exists and has a first child; otherwise the constructor default or the value from an
        /// earlier read stays.
        /// </summary>
        public void XmlRead(XmlDocument doc, string parentNode) {
            try {
                XmlNode node;
                XmlHelper.FirstChildValue(doc.SelectSingleNode(parentNode), NodeSchema, ref _schema);
                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeColorOddRows)) != null && node.FirstChild != null) {
                    // Expects a signed decimal ARGB integer as written by XmlWrite. Non-numeric
                    // text makes Convert.ToInt32 throw FormatException, which jumps to the catch
                    // and skips every later setting.
                    ColorOddRows = Color.FromArgb(Convert.ToInt32(node.FirstChild.Value));
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeColorEvenRows)) != null && node.FirstChild != null) {
                    ColorEvenRows = Color.FromArgb(Convert.ToInt32(node.FirstChild.Value));
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeWhitespace)) != null && node.FirstChild != null) {
                    // Any integer above zero counts as true, so "1" and "5" give true while "0"
                    // and "-1" give false. Text such as "true" throws FormatException and aborts
                    // the remaining reads, leaving later settings and all four lists as they were.
                    DisplayWhitespace = Convert.ToInt32(node.FirstChild.Value) > 0;
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeAllowRowHeightResizing)) != null && node.FirstChild != null) {
                    AllowRowHeightResizing = Convert.ToInt32(node.FirstChild.Value) > 0;
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeLineNumbers)) != null && node.FirstChild != null) {
                    DisplayLineNumbers = Convert.ToInt32(node.FirstChild.Value) > 0;
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeGridLines)) != null && node.FirstChild != null) {
                    DisplayGridLines = Convert.ToInt32(node.FirstChild.Value) > 0;
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeDeltaColumn)) != null && node.FirstChild != null) {
                    DisplayDeltaColumn = Convert.ToInt32(node.FirstChild.Value) > 0;
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeTooltipPopups)) != null && node.FirstChild != null) {
                    DisplayGridToolstripPopups = Convert.ToInt32(node.FirstChild.Value) > 0;
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeFullPath)) != null && node.FirstChild != null) {
                    DisplayFullPathInTitleBar = (Convert.ToInt32(node.FirstChild.Value) > 0);
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeAlwaysOnTop)) != null && node.FirstChild != null) {
                    AlwaysOnTop = Convert.ToInt32(node.FirstChild.Value) > 0;
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeOpenLastFile)) != null && node.FirstChild != null) {
                    OpenLastFileOnStartup = Convert.ToInt32(node.FirstChild.Value) > 0;
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeFileMonitoringEnabled)) != null && node.FirstChild != null) {
                    FileMonitoringEnabled = Convert.ToInt32(node.FirstChild.Value) > 0;
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeMoveToLastLineEnabled)) != null && node.FirstChild != null) {
                    MoveToLastLineEnabled = Convert.ToInt32(node.FirstChild.Value) > 0;
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeLastOpenDir)) != null && node.FirstChild != null) {
                    // Strings are taken verbatim from the first child's Value, including
                    // surrounding whitespace.
                    LastOpenDir = node.FirstChild.Value;
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeDefaultDateFormat)) != null && node.FirstChild != null) {
                    DefaultDateFormat = node.FirstChild.Value;
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeEditor)) != null && node.FirstChild != null) {
                    Editor = node.FirstChild.Value;
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeShowTabLine)) != null && node.FirstChild != null) {
                    ShowTabLine = Convert.ToInt32(node.FirstChild.Value) > 0;
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeShowTabFind)) != null && node.FirstChild != null) {
                    ShowTabFind = Convert.ToInt32(node.FirstChild.Value) > 0;
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeShowTabFindResults)) != null && node.FirstChild != null) {
                    ShowTabFindResults = Convert.ToInt32(node.FirstChild.Value) > 0;
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeShowTabFolderWatcher)) != null && node.FirstChild != null) {
                    ShowTabFolderWatcher = Convert.ToInt32(node.FirstChild.Value) > 0;
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeModelessChart)) != null && node.FirstChild != null) {
                    ModelessChart = Convert.ToInt32(node.FirstChild.Value) > 0;
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeModelessFolderWatcher)) != null && node.FirstChild != null) {
                    ModelessFolderWatcher = Convert.ToInt32(node.FirstChild.Value) > 0;
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeModelessLine)) != null && node.FirstChild != null) {
                    ModelessLine = Convert.ToInt32(node.FirstChild.Value) > 0;
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeModelessFind)) != null && node.FirstChild != null) {
                    ModelessFind = Convert.ToInt32(node.FirstChild.Value) > 0;
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeModelessFindResults)) != null && node.FirstChild != null) {
                    ModelessFindResults = Convert.ToInt32(node.FirstChild.Value) > 0;
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeShowTabChart)) != null && node.FirstChild != null) {
                    ShowTabChart = Convert.ToInt32(node.FirstChild.Value) > 0;
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeSplitterDistance)) != null && node.FirstChild != null) {
                    // Accepts any integer without a range check; "-1" restores the constructor
                    // default.
                    SplitterDistance = Convert.ToInt32(node.FirstChild.Value);
                }

                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeEncoding)) != null && node.FirstChild != null) {
                    Encoding = node.FirstChild.Value;
                }

                // The nested readers receive the UI node itself and run only if UI has at least
                // one child. A missing or empty UI element therefore leaves the active highlight
                // set and the severity filters untouched.
                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI)) != null && node.FirstChild != null) {
                    HighlightSetActive.XmlRead(node);
                }

                // Selects the UI node again under the same condition, so SeverityFilters reads
                // from the same node as the highlight set.
                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI)) != null && node.FirstChild != null) {
                    SeverityFilters.XmlRead(node);
                }

                // Lists are cleared before the lookup, unlike scalar settings. A missing list
                // element therefore yields an empty list instead of keeping the old entries.
                FilesMRUList.Clear();
                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeMRUList)) != null) {
                    // Each child of the list element is one entry, and every child node of that
                    // entry is added by its Value. An empty entry element adds nothing.
                    foreach (XmlNode valueNode in node) {
                        foreach (XmlNode textNode in valueNode) {
                            FilesMRUList.AddItem(textNode.Value, false);
                        }
                    }
                }

                FiltersMRUList.Clear();
                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeFiltersMRUList)) != null) {
                    foreach (XmlNode valueNode in node) {
                        foreach (XmlNode textNode in valueNode) {
                            FiltersMRUList.AddItem(textNode.Value, false);
                        }
                    }
                }

                HighlightsMRUList.Clear();
                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeHighlightsMRUList)) != null) {
                    foreach (XmlNode valueNode in node) {
                        foreach (XmlNode textNode in valueNode) {
                            HighlightsMRUList.AddItem(textNode.Value, false);
                        }
                    }
                }

                OpenFileList.Clear();
                if ((node = doc.SelectSingleNode(parentNode + "/" + NodeUI + "/" + NodeOpenFilesList)) != null) {
                    foreach (XmlNode valueNode in node) {
                        foreach (XmlNode textNode in valueNode) {
                            // Uses plain Add, so duplicates and file order are kept exactly as
                            // stored.
                            OpenFileList.Add(textNode.Value);
                        }
                    }
                }
            }
            catch (Exception ex) {
                // The exception is logged with its full text and swallowed. Settings read before
                // the failing element keep their new values, so the object can end up partly
                // updated.
                _logger.Error("Error occurred processing config file: " + ex);
            }
        }

        /// <summary>
        /// Writes the parentNode element with its Schema child, then opens UI and writes every
        /// scalar, the four lists and the nested highlight and severity data. Element order differs
        /// from XmlRead's lookups, which is harmless because reading uses XPath.
        /// </summary>
        public void XmlWrite(XmlTextWriter textWriter, string parentNode) {
            try {
                textWriter.WriteStartElement(parentNode);
                textWriter.WriteStartElement(NodeSchema);
                textWriter.WriteString(_schema.ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeUI);
                textWriter.WriteStartElement(NodeColorOddRows);
                // ToArgb packs alpha, red, green and blue into one signed int, so opaque colors
                // come out negative; Color.White gives -1.
                textWriter.WriteString(ColorOddRows.ToArgb().ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeColorEvenRows);
                textWriter.WriteString(ColorEvenRows.ToArgb().ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeWhitespace);
                // Booleans are written as 1 or 0 to match the greater-than-zero test in XmlRead.
                textWriter.WriteString(DisplayWhitespace ? 1.ToString() : 0.ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeAllowRowHeightResizing);
                textWriter.WriteString(AllowRowHeightResizing ? 1.ToString() : 0.ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeLineNumbers);
                textWriter.WriteString(DisplayLineNumbers ? 1.ToString() : 0.ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeGridLines);
                textWriter.WriteString(DisplayGridLines ? 1.ToString() : 0.ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeDeltaColumn);
                textWriter.WriteString(DisplayDeltaColumn ? 1.ToString() : 0.ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeShowTabLine);
                textWriter.WriteString(ShowTabLine ? 1.ToString() : 0.ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeShowTabFind);
                textWriter.WriteString(ShowTabFind ? 1.ToString() : 0.ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeShowTabFindResults);
                textWriter.WriteString(ShowTabFindResults ? 1.ToString() : 0.ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeShowTabFolderWatcher);
                textWriter.WriteString(ShowTabFolderWatcher ? 1.ToString() : 0.ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeShowTabChart);
                textWriter.WriteString(ShowTabChart ? 1.ToString() : 0.ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeModelessChart);
                textWriter.WriteString(ModelessChart ? 1.ToString() : 0.ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeModelessFolderWatcher);
                textWriter.WriteString(ModelessFolderWatcher ? 1.ToString() : 0.ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeModelessLine);
                textWriter.WriteString(ModelessLine ? 1.ToString() : 0.ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeModelessFind);
                textWriter.WriteString(ModelessFind ? 1.ToString() : 0.ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeModelessFindResults);
                textWriter.WriteString(ModelessFindResults ? 1.ToString() : 0.ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeSplitterDistance);
                textWriter.WriteString(SplitterDistance.ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeTooltipPopups);
                textWriter.WriteString(DisplayGridToolstripPopups ? 1.ToString() : 0.ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeFullPath);
                textWriter.WriteString(DisplayFullPathInTitleBar ? 1.ToString() : 0.ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeAlwaysOnTop);
                textWriter.WriteString(AlwaysOnTop ? 1.ToString() : 0.ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeOpenLastFile);
                textWriter.WriteString(OpenLastFileOnStartup ? 1.ToString() : 0.ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeFileMonitoringEnabled);
                textWriter.WriteString(FileMonitoringEnabled ? 1.ToString() : 0.ToString());
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeMoveToLastLineEnabled);
                textWriter.WriteString((MoveToLastLineEnabled ? 1.ToString() : 0.ToString()));
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeLastOpenDir);
                // XmlTextWriter writes a null string as no text, so the element has no child.
                // XmlRead then skips it, and the property keeps its current value on the next
                // load.
                textWriter.WriteString(LastOpenDir);
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeDefaultDateFormat);
                textWriter.WriteString(DefaultDateFormat);
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeEditor);
                textWriter.WriteString(Editor);
                textWriter.WriteEndElement();
                textWriter.WriteStartElement(NodeEncoding);
                textWriter.WriteString(Encoding);
                textWriter.WriteEndElement();

                // write mru lists
                textWriter.WriteStartElement(NodeMRUList);
                // Entries are written in CopyList order, and XmlRead re-adds them in that same
                // order through AddItem.
                foreach (string s in FilesMRUList.CopyList) {

                    textWriter.WriteStartElement(NodeValue);
                    textWriter.WriteString(s);
                    textWriter.WriteEndElement();
                }
                textWriter.WriteEndElement();

                // write open file list
                textWriter.WriteStartElement(NodeOpenFilesList);
                // The foreach casts each item to string; any other item type throws here and ends
                // the write.
                foreach (string s in OpenFileList) {
                    textWriter.WriteStartElement(NodeValue);
                    textWriter.WriteString(s);
                    textWriter.WriteEndElement();
                }
                textWriter.WriteEndElement();

                // filters MRU
                textWriter.WriteStartElement(NodeFiltersMRUList);
                foreach (string s in FiltersMRUList.CopyList) {
                    textWriter.WriteStartElement(NodeValue);
                    textWriter.WriteString(s);
                    textWriter.WriteEndElement();
                }
                textWriter.WriteEndElement();

                // Highlights MRU
                textWriter.WriteStartElement(NodeHighlightsMRUList);
                foreach (string s in HighlightsMRUList.CopyList) {
                    textWriter.WriteStartElement(NodeValue);
                    textWriter.WriteString(s);
                    textWriter.WriteEndElement();
                }
                textWriter.WriteEndElement();

                // always write highlight info
                HighlightSetActive.XmlWrite(textWriter);

                // and severity filter info
                SeverityFilters.XmlWrite(textWriter);

                textWriter.WriteEndElement(); // UI
            }
            catch (Exception ex) {
                // Any exception is logged, and output stops at the element being written when it
                // was thrown.
                _logger.Error("Error occurred saving config file: " + ex);
            }
        }
        #endregion 

    }
}
