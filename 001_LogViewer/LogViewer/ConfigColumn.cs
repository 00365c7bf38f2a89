/*
 * Describes how log lines are split into columns as a tree of ConfigColumn nodes, loaded from and
 * saved to XML. Each node either splits its text on its separator characters and hands one piece
 * to each child, or, for a DateTime column, hands the whole text to generated Date, Time and Delta
 * children. Nodes without children are the leaves that receive values. LineColumnValues walks this
 * tree for each log line, appending leaf values to a flat list and recording each leaf's position
 * in it as ColumnDisplayIndex, while GetDisplayColumns lists the leaves in the same depth-first
 * order and Find addresses any node by its pre-order position. XmlRead and XmlWrite recurse over
 * the same tree, so the children in memory mirror the nested ConfigColumns elements.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using NLog;

namespace TelsaRio.LogViewer
{
    /// <summary>
    /// Enumerating a ConfigColumn yields its direct children, which the copy constructor uses to
    /// walk the source tree.
    /// </summary>
    public class ConfigColumn : System.Collections.IEnumerable
    {
        public enum ColumnTypes
        {
            Text,
            DateTime,
            Severity,
            Date,
            Time,
            Delta,
            Input,
            ProcessId,
            ThreadId
        }

        static Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Element names shared by XmlRead and XmlWrite; changing one side alone makes files
        /// written by the other unreadable.
        /// </summary>
        static string _nodeConfigCols = "ConfigColumns";
        static string _nodeConfigCol = "ConfigColumn";
        static string _nodeSeparators = "Separators";
        static string _nodeTabSeparator = "Separator";
        static string _nodeVisible = "Visible";
        static string _nodeColumnType = "ColumnType";
        static string _nodeDisplayName = "DisplayName";
        static string _nodeColumnWidth = "ColumnWidth";
        static string _nodeColumnDisplayOrder = "ColumnDisplayOrder";
        
        /// <summary>
        /// Cached form of _separators for Split and IndexOfAny; the copy constructor, the
        /// Separators setter and XmlRead each rebuild it after assigning _separators.
        /// </summary>
        private char[] _separatorsCharArray;

        private ColumnTypes _columnType;
        private string _input = "";
        private string _displayName = "";
        private string _separators = "";

        private bool _visible = true;
        /// <summary>
        /// -1 is the unset default; _columnDisplayIndex is filled in by LineColumnValues.
        /// </summary>
        private int _columnDisplayWidth = -1;
        private int _columnDisplayOrder = -1;
        private int _columnDisplayIndex = -1;

        /// <summary>
        /// Child columns; empty for a leaf.
        /// </summary>
        private List<ConfigColumn> _columns = new List<ConfigColumn>();

        public ConfigColumn()
        {
        }

        /// <summary>
        /// Deep copy: each child is copied recursively, so changes to the copy's tree do not reach
        /// the source. _columnDisplayIndex is not copied and stays -1 until LineColumnValues runs
        /// on the copy.
        /// </summary>
        public ConfigColumn(ConfigColumn from)
        {
            _input = from._input;
            _displayName = from._displayName;
            _separators = from._separators;
            _separatorsCharArray = _separators.ToCharArray();

            _visible = from._visible;

            _columnType = from._columnType;
            _columnDisplayWidth = from._columnDisplayWidth;
            _columnDisplayOrder = from._columnDisplayOrder;

            _columns = new List<ConfigColumn>();
            foreach (ConfigColumn colFrom in from)
            {
                _columns.Add(new ConfigColumn(colFrom));
            }
        }

        /// <summary>
        /// Creates a leaf holding one piece of sample text, as produced by the Separators and
        /// ColumnType setters.
        /// </summary>
        public ConfigColumn(string input)
        {
            _input = input;
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return _columns.GetEnumerator();
        }

        public string Input
        {
            get { return _input; }
            set { _input = value; }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        public int ColumnDisplayWidth
        {
            get { return _columnDisplayWidth; }
            set { _columnDisplayWidth = value; }
        }

        public int ColumnDisplayOrder
        {
            get { return _columnDisplayOrder; }
            set { _columnDisplayOrder = value; }
        }

        public int ColumnDisplayIndex
        {
            get { return _columnDisplayIndex; }
            set { _columnDisplayIndex = value; }
        }

        public string Separators
        {
            get { return _separators; }
            // Changing the separators rebuilds the children from the sample text in _input, one
            // child per piece, but only when the split yields at least two pieces. Example: input
            // "a;b;c" with separators ";" gives children "a", "b", "c"; input "abc" gives none.
            // Setting the same value again keeps the existing children, and an empty value just
            // removes them.
            set
            {
                if (_separators != value)
                {
                    _separators = value;
                    _separatorsCharArray = _separators.ToCharArray();

                    _columns.Clear();
                    if (_separators.Length > 0)
                    {
                        string[] vals = _input.Split(_separatorsCharArray);
                        if (vals.Length > 1)
                        {
                            foreach (string val in vals)
                            {
                                _columns.Add(new ConfigColumn(val));
                            }
                        }
                    }
                }
            }
        }

        public ColumnTypes ColumnType
        {
            get { return _columnType; }
            // Switching to DateTime replaces the children with Date, Time and Delta leaves that
            // each start from the same input; switching to any other type drops the children.
            // Leaving DateTime also forces Visible back to true. Setting the current type again
            // changes nothing.
            set 
            {
                if (_columnType != value)
                {
                    if (_columnType == ColumnTypes.DateTime)
                    {
                        Visible = true;
                    }
                    _columnType = value;
                    _columns.Clear();
                    if (_columnType == ColumnTypes.DateTime)
                    {
                        ConfigColumn column = new ConfigColumn(_input);
                        column._columnType = ConfigColumn.ColumnTypes.Date;
                        column.DisplayName = "Date";
                        column.Visible = true;
                        _columns.Add(column);

                        column = new ConfigColumn(_input);
                        column._columnType = ConfigColumn.ColumnTypes.Time;
                        column.DisplayName = "Time";
                        column.Visible = true;
                        _columns.Add(column);

                        column = new ConfigColumn(_input);
                        column._columnType = ConfigColumn.ColumnTypes.Delta;
                        column.DisplayName = "Delta";
                        column.Visible = true;
                        _columns.Add(column);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up a node by its depth-first pre-order number, counting this node as 0. Example:
        /// for a root with children A (which has A1 and A2) and B, the positions are root 0, A 1,
        /// A1 2, A2 3, B 4. Returns null when col is past the last node.
        /// </summary>
        public ConfigColumn Find(int col)
        {
            int colPosition = 0;
            return Find(col, ref colPosition);
        }

        /// <summary>
        /// colPosition is shared across the recursion and advanced once per visited node, so after
        /// a subtree returns null the counter has already passed every node in it.
        /// </summary>
        private ConfigColumn Find(int col, ref int colPosition)
        {
            ConfigColumn retVal = null;
            if (colPosition == col)
            {
                retVal = this;
            }
            else
            {
                colPosition++;
                for (int ixCol = 0; ixCol < _columns.Count; ixCol++)
                {
                    if (colPosition == col)
                    {
                        retVal = _columns[ixCol];
                        break;
                    }
                    else
                    {
                        retVal = _columns[ixCol].Find(col, ref colPosition);
                        if (retVal != null)
                        {
                            break;
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Checks each DateTime column's sample text against lfc.DateFormat and reports failures by
        /// ColumnDisplayIndex, which is -1 unless LineColumnValues has run for this node. It
        /// recurses into all children, so errors from the whole subtree land in list.
        /// </summary>
        public void Validate(ref List<ConfigError> list, Config lfc)
        {
            if (ColumnType == ColumnTypes.DateTime)
            {
                DateTime dt = new DateTime();
                if (!DateTime.TryParseExact(this.Input, lfc.DateFormat, null, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out dt))
                {
                    list.Add(new ConfigError(this._columnDisplayIndex, ConfigError.ErrorTypes.DataFormat));
                }
            }
            foreach (ConfigColumn ln in Columns)
            {
                ln.Validate(ref list, lfc);
            }

        }

        public List<ConfigColumn> Columns
        {
            get { return _columns; }
        }

        /// <summary>
        /// Adds to count the number of nodes of the given type in this subtree, this node included;
        /// count is not reset, so callers start it at 0.
        /// </summary>
        public void CheckTypeCount(ConfigColumn.ColumnTypes type, ref int count)
        {
            if (ColumnType == type)
            {
                count++;
            }
            for (int ixCol = 0; ixCol < _columns.Count; ixCol++)
            {
                _columns[ixCol].CheckTypeCount(type, ref count);
            }
        }

        /// <summary>
        /// Splits line according to this node and its children, appending one value per leaf to
        /// list and each separator character consumed to listSeparators.
        /// </summary>
        public void LineColumnValues(string line, ref List<string> list, ref List<string> listSeparators)
        {
            if (_separators.Length > 0)
            {
                int substringStart = 0;
                int substringEnd = 0;

                bool remainderProcessed = false;

                substringEnd = line.IndexOfAny(_separatorsCharArray, substringStart);

                // One piece per child: each child takes the text up to the next separator
                // character. Once no separator remains, the next child takes the rest of the line
                // and any later children get "". Example with separators " " and three children:
                // "a b" gives "a", "b", ""; "a b c d" gives "a", "b", "c" and drops "d".
                for (int ixCol = 0; ixCol < _columns.Count; ixCol++)
                {
                    string val = "";
                    if (substringEnd != -1)
                    {
                        val = line.Substring(substringStart, substringEnd - substringStart);
                        string separator = "";
                        separator += line[substringEnd];
                        listSeparators.Add(separator);

                        // Skips exactly one separator character, so two adjacent separators
                        // produce an empty value.
                        substringStart = substringEnd+1;
                        substringEnd = line.IndexOfAny(_separatorsCharArray, substringStart);
                    }
                    else if(!remainderProcessed)
                    {
                        val = line.Substring(substringStart);
                        remainderProcessed = true;
                    }
                    else
                    {
                        val = "";
                    }
                    this.Columns[ixCol].LineColumnValues(val, ref list, ref listSeparators);
                }
            }
            else if (_columns.Count == 0)
            {
                // Leaf: keeps the value as its current input and records where it sits in list,
                // which Validate uses to report errors.
                this._input = line;
                list.Add(line);
                ColumnDisplayIndex = list.Count - 1;
            }
            else
            {
                // No separators but children, as with a DateTime column: every child receives the
                // whole line, so Date, Time and Delta each get the same text.
                for (int ixCol = 0; ixCol < _columns.Count; ixCol++)
                {
                    this._input = line;
                    this.Columns[ixCol].LineColumnValues(this._input, ref list, ref listSeparators);
                }
            }
        }

        /// <summary>
        /// Appends the leaves below this node in depth-first order, the order in which
        /// LineColumnValues appends their values; a node with no children appends itself.
        /// </summary>
        public void GetDisplayColumns(ref List<ConfigColumn> list)
        {
            for (int ixCol = 0; ixCol < _columns.Count; ixCol++)
            {
                if (_columns[ixCol].Columns.Count == 0)
                {
                    list.Add(_columns[ixCol]);
                }
                else
                {
                    _columns[ixCol].GetDisplayColumns(ref list);
                }
            }
            if (_columns.Count == 0)
            {
                list.Add(this);
            }
        }

        /// <summary>
        /// Loads this node and its subtree from a ConfigColumn element. The tab flag is stored
        /// apart from the separator text and re-appended here as "\t". The type goes straight into
        /// the field rather than through ColumnType, so children read from XML are not replaced by
        /// generated Date, Time and Delta columns. An exception is logged and ends reading, keeping
        /// the fields and children read so far; a null node leaves everything unchanged.
        /// </summary>
        public void XmlRead(XmlNode nodeConfigCol)
        {
            try
            {
                int columnType = 0;
                bool tab = false;
                if(nodeConfigCol != null)
                {
                    XmlHelper.FirstChildValue(nodeConfigCol, _nodeSeparators, ref _separators);
                    XmlHelper.FirstChildValue(nodeConfigCol, _nodeTabSeparator, ref tab);
                    if (tab)
                    {
                        _separators += "\t";
                    }
                    _separatorsCharArray = _separators.ToCharArray();
                    XmlHelper.FirstChildValue(nodeConfigCol, _nodeDisplayName, ref _displayName);
                    XmlHelper.FirstChildValue(nodeConfigCol, _nodeVisible, ref _visible);
                    XmlHelper.FirstChildValue(nodeConfigCol, _nodeColumnWidth, ref _columnDisplayWidth);
                    XmlHelper.FirstChildValue(nodeConfigCol, _nodeColumnDisplayOrder, ref _columnDisplayOrder);
                    XmlHelper.FirstChildValue(nodeConfigCol, _nodeColumnType, ref columnType);
                    _columnType = (ColumnTypes)columnType;

                    XmlNode node = null;
                    this._columns.Clear();
                    if ((node = nodeConfigCol.SelectSingleNode(_nodeConfigCols)) != null)
                    {
                        ConfigColumn cc;
                        foreach (XmlNode n in node)
                        {
                            cc = new ConfigColumn();
                            // The child is added before it is read, so a child whose read stops
                            // partway still appears in the tree.
                            _columns.Add(cc);
                            cc.XmlRead(n);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error occurred processing config file: " + ex.ToString());
            }
        }

        /// <summary>
        /// Writes this node and its subtree as nested ConfigColumn and ConfigColumns elements in
        /// the layout XmlRead expects. A tab is removed from the separator text and written as the
        /// Separator flag; booleans are written as 1 or 0 and the type as its integer value. The
        /// ConfigColumns element is written even when there are no children, and errors are logged
        /// rather than thrown.
        /// </summary>
        public void XmlWrite(XmlTextWriter textWriter)
        {
            try
            {
                bool tab = false;
                string separators = _separators;
                if (separators.Contains("\t"))
                {
                    tab = true;
                    separators = separators.Replace("\t", "");
                }
                textWriter.WriteStartElement(_nodeConfigCol);
                XmlHelper.AddNode(textWriter, _nodeSeparators, separators);
                XmlHelper.AddNode(textWriter, _nodeTabSeparator, tab ? 1.ToString() : 0.ToString());
                XmlHelper.AddNode(textWriter, _nodeDisplayName, _displayName);
                XmlHelper.AddNode(textWriter, _nodeVisible, _visible ? 1.ToString() : 0.ToString());
                XmlHelper.AddNode(textWriter, _nodeColumnType, ((int)_columnType).ToString());
                XmlHelper.AddNode(textWriter, _nodeColumnWidth, _columnDisplayWidth.ToString());
                XmlHelper.AddNode(textWriter, _nodeColumnDisplayOrder, _columnDisplayOrder.ToString());

                textWriter.WriteStartElement(_nodeConfigCols);
                foreach (ConfigColumn col in this._columns)
                {
                    col.XmlWrite(textWriter);
                }
                textWriter.WriteEndElement();
                textWriter.WriteEndElement();
            }
            catch (Exception ex)
            {
                _logger.Error("Error occurred saving config file: " + ex.ToString());
            }
        }
    }
}
