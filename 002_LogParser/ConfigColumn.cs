/*
 * Describes how log lines are split into columns, as a tree of ConfigColumn nodes: the root holds
 * the separators and its children are the fields, and a DateTime-typed field gets Date, Time and
 * Delta children of its own. The tree is built either by splitting a sample Input on a separator
 * string (SetSeparators) or from a Log4J/Log4Net or NLog layout through
 * CreateColumnsBasedLoggerConfigString, and it is saved and loaded by the recursive XmlWrite and
 * XmlRead. For each log line, LineColumnValues writes a start offset and a length per child into
 * one flat array and parses the date field as it goes. Find, GetDisplayColumns, CheckTypeCount and
 * Validate all walk the same tree depth first. ConfigError holds one validation result and its
 * user-facing message.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Collections;
using System.Diagnostics;
using System.Xml;
using NLog;

namespace Bellavex.LogParser
{
  /// <summary>
  /// One node of the column tree; enumerating it yields its direct children only, not the deeper
  /// levels.
  /// </summary>
  public class ConfigColumn : IEnumerable
  {
    /// <summary>
    /// Used only to record exceptions caught while reading or writing the XML configuration.
    /// </summary>
    private static Logger _logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Date, Time and Delta are only created by the ColumnType setter, as the children of a
    /// DateTime column; Text is the default. These values are saved to XML as integers and cast
    /// back on load, so reordering the members changes what saved files mean.
    /// </summary>
    public enum ColumnTypes { Text, DateTime, Severity, Date, Time, Delta, Input, ProcessId, ThreadId };
    /// <summary>
    /// Drives logger-layout parsing in LineColumnValues: a DateTime field is read at a fixed width
    /// and a Stacktrace field skips past its frame separators. It is also saved to XML as an
    /// integer.
    /// </summary>
    public enum LoggerColumnTypes { Generic, Stacktrace, DateTime, Message };

    /// <summary>
    /// Text placed between stack frames inside a single field; LineColumnValues searches for the
    /// field's end only after the last of these, so frames are not taken for field boundaries.
    /// </summary>
    private static string _stackTraceSeparatorNLog = " => ";
    private static string _stackTraceSeparatorLog4 = " > ";

    /// <summary>
    /// Element names shared by XmlRead and XmlWrite; if one is renamed, files saved under the old
    /// name no longer load that value.
    /// </summary>
    private static string _nodeConfigCols = "ConfigColumns";
    private static string _nodeConfigCol = "ConfigColumn";
    private static string _nodeSeparators = "Separators";
    private static string _nodeSeparatorsStart = "SeparatorsStart";
    private static string _nodeSeparatorsEnd = "SeparatorsEnd";
    private static string _nodeTabSeparator = "Separator";
    private static string _nodeSpaceSeparator = "SpaceSeparator";
    private static string _nodeVisible = "Visible";
    private static string _nodeColumnType = "ColumnType";
    private static string _nodeDisplayName = "DisplayName";
    private static string _nodeColumnWidth = "ColumnWidth";
    private static string _nodeColumnDisplayOrder = "ColumnDisplayOrder";
    private static string _nodeColumnLoggerColumnTypeName = "ColumnLoggerColumnTypeName";
    private static string _nodeColumnLoggerColumnType = "ColumnLoggerColumnType";
    private static string _nodeColumnLoggerSeparatorLeadingString = "ColumnLoggerSeparatorLeadingString";
    private static string _nodeColumnLoggerSeparatorTrailingString = "ColumnLoggerSeparatorTrailingString";
    private static string _nodeColumnLoggerSeparatorsLeadingModified = "ColumnLoggerSeparatorsLeadingModified";
    private static string _nodeColumnLoggerSeparatorsTrailingModified = "ColumnLoggerSeparatorsTrailingModified";
    private static string _nodeColumnLoggerFormat = "ColumnLoggerFormat";
    private static string _nodeColumnLoggerMinLength = "ColumnLoggerMinLength";
    private static string _nodeColumnLoggerMaxLength = "ColumnLoggerMaxLength";

    private LoggerColumnTypes _loggerColumnType = LoggerColumnTypes.Generic;
    public LoggerColumnTypes LoggerColumnType
    {
      get { return _loggerColumnType; }
      private set { _loggerColumnType = value; }
    }

    private string _input = "";
    private string _displayName = "";
    private string _separators = "";
    private string _separatorsStart = "";
    private string _separatorsEnd = "";
    /// <summary>
    /// True when the start or end marker is empty or equal to the main separator, so it is not
    /// stripped on its own. SetSeparators and XmlRead recompute these flags whenever the separators
    /// change.
    /// </summary>
    private bool _ignoreSeparatorStart = true;
    private bool _ignoreSeparatorEnd = true;
    private bool _visible = true;
    private ColumnTypes _columnType = ColumnTypes.Text;
    /// <summary>
    /// -1 means "not set"; this holds for width, order, display index and the logger min/max
    /// lengths, and ColumnOffsets applies a minimum length only when it is not -1.
    /// </summary>
    private int _columnDisplayWidth = -1;
    private int _columnDisplayOrder = -1;
    private int _columnDisplayIndex = -1;
    private string _loggerColumnTypeName = "";
    /// <summary>
    /// In logger mode, the text expected just before and just after this field; the trailing one is
    /// searched for to find where the field ends, and is then skipped over.
    /// </summary>
    private string _loggerSeparatorLeading = "";
    private string _loggerSeparatorTrailing = "";
    private string _loggerColumnFormat = "";
    private int _loggerColumnMinLength = -1;
    private int _loggerColumnMaxLength = -1;

    /// <summary>
    /// Children of this node: the fields for the root, and Date, Time and Delta for a DateTime
    /// column.
    /// </summary>
    private List<ConfigColumn> _columns = new List<ConfigColumn>();

    public ConfigColumn()
    {
    }

    /// <summary>
    /// Deep copy: each child is copied recursively through this constructor. SetSeparators runs
    /// after _input is set, so it first builds children from the input, but that list is then
    /// replaced by copies of the source's children. _columnDisplayIndex is not copied and stays -1.
    /// </summary>
    public ConfigColumn(ConfigColumn from)
    {
      _loggerSeparatorLeading = from._loggerSeparatorLeading;
      _loggerSeparatorTrailing = from._loggerSeparatorTrailing;

      _input = from._input;
      _displayName = from._displayName;
      SetSeparators(from._separators, from._separatorsStart, from._separatorsEnd);
      _visible = from._visible;
      _columnType = from._columnType;
      _columnDisplayWidth = from._columnDisplayWidth;
      _columnDisplayOrder = from._columnDisplayOrder;
      _loggerColumnTypeName = from._loggerColumnTypeName; 
      _loggerColumnType = from._loggerColumnType;
      _loggerColumnFormat = from._loggerColumnFormat;
      _loggerColumnMinLength = from._loggerColumnMinLength;
      _loggerColumnMaxLength = from._loggerColumnMaxLength;

      _columns = new List<ConfigColumn>();
      foreach (ConfigColumn sub in from)
      {
        _columns.Add(new ConfigColumn(sub));
      }
    }

    /// <summary>
    /// Sets only the raw text; no children exist until SetSeparators or a change of ColumnType
    /// creates them.
    /// </summary>
    public ConfigColumn(string input)
    {
      _input = input;
    }

    /// <summary>
    /// Returns the enumerator of the live child list; the copy constructor uses it to visit the
    /// children.
    /// </summary>
    public IEnumerator GetEnumerator()
    {
      return _columns.GetEnumerator();
    }

    /// <summary>
    /// Pushes the new text down the tree. When a separator is set, the value is split and piece j
    /// goes to child j, which splits it again in turn. Pieces beyond the child count are dropped,
    /// and children without a piece keep their old input. A split that gives one piece, because the
    /// separator is absent, changes no child.
    /// </summary>
    public string Input
    {
      get { return _input; }
      set
      {
        _input = value;
        if (!string.IsNullOrEmpty(_separators))
        {
          // With separator "|", the input "a|b|c" gives "a", "b" and "c"; StringSplitOptions.None
          // keeps empty pieces, so "a||c" still gives three.
          string[] splitout = _input.Split(new string[] { _separators }, StringSplitOptions.None);

          if (splitout.Length > 1)
          {
            for (int j = 0; j < splitout.Length; j++)
            {
              if (j >= _columns.Count)
              {
                break;
              }
              string tmp = splitout[j];
              // The start marker is removed only from the first piece, and only when that piece
              // begins with it; with start "[", the piece "[abc" becomes "abc".
              if (!_ignoreSeparatorStart && j == 0 && SeparatorsStart.Length > 0)
              {
                if (tmp.IndexOf(SeparatorsStart) == 0)
                {
                  tmp = tmp.Substring(SeparatorsStart.Length);
                }
              }
              else if (!_ignoreSeparatorEnd && j == splitout.Length - 1 && SeparatorsEnd.Length > 0 && tmp.Length >= SeparatorsEnd.Length)
              {
                // Searching from Length minus the marker length can only match at that final
                // position, so this works as an ends-with test; the last piece "xyz]" with end "]"
                // becomes "xyz". The length check above keeps the start index from going negative.
                if (tmp.IndexOf(SeparatorsEnd, tmp.Length - SeparatorsEnd.Length) != -1)
                {
                  tmp = tmp.Substring(0, tmp.Length - SeparatorsEnd.Length);
                }
              }
              _columns[j].Input = tmp;
            }
          }
        }
        else
        {
          // A DateTime column with no separator passes its whole input to its Date, Time and Delta
          // children.
          if (_columnType == ColumnTypes.DateTime)
          {
            foreach (ConfigColumn subCol in _columns)
            {
              subCol.Input = _input;
            }
          }
        }
      }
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
      set {
        _columnDisplayWidth = value; 

      }
    }

    // For order the columns appear on the left to right in the list view
    public int ColumnDisplayOrder
    {
      get { return _columnDisplayOrder; }
    
      set {
        _columnDisplayOrder = value; 
      }
    }

    // Only valid when rendering the display column list and columns are visible...
    // The order of the column in the visible filed descendents of ConfigColumns object.
    public int ColumnDisplayIndex
    {
      get { return _columnDisplayIndex; }
      // Set to 0 by LineColumnValues when there is no separator and no child. Validate stores this
      // value as the line of a DataFormat error.
      set { _columnDisplayIndex = value; }
    }

    /// <summary>
    /// Read-only so that separators change only through SetSeparators or XmlRead, which also
    /// recompute the start and end ignore flags.
    /// </summary>
    public string Separators
    {
      get { return _separators; }
    }

    public string SeparatorsStart
    {
      get { return _separatorsStart; }
    }

    public string SeparatorsEnd
    {
      get { return _separatorsEnd; }
    }

    /// <summary>
    /// Replaces the separators and rebuilds the children from the current Input. For example, the
    /// input "a,b,c" with "," gives three Text children holding "a", "b" and "c". Any previous
    /// children are discarded, including their names and types. No children are created when the
    /// separator is empty or does not occur in the input.
    /// </summary>
    public void SetSeparators(string separators, string separatorsStart, string separatorsEnd)
    {
      _separators = separators;
      _separatorsStart = separatorsStart;
      _separatorsEnd = separatorsEnd;

      // A marker equal to the main separator, or empty, counts as absent, so the same text is not
      // removed twice.
      _ignoreSeparatorStart = (_separators == _separatorsStart || string.IsNullOrEmpty(_separatorsStart));
      _ignoreSeparatorEnd = (_separators == _separatorsEnd || string.IsNullOrEmpty(_separatorsEnd));

      _columns.Clear();
      if (_separators.Length > 0)
      {
        string[] splitout = _input.Split(new string[] { _separators }, StringSplitOptions.None);
        if (splitout.Length > 1)
        {
          foreach (string x in splitout)
          {
            _columns.Add(new ConfigColumn(x));
          }
        }
      }
    }

    /// <summary>
    /// Rebuilds the children from config's layout string. Each field the parser reports becomes one
    /// Text child, which takes its header, separators and min/max lengths from the parser; the
    /// header name then chooses its type. If the layout string is empty, a single Generic column
    /// named message is created instead.
    /// </summary>
    public void CreateColumnsBasedLoggerConfigString(Config config)
    {
      _columns.Clear();
      if (config.LoggerConfigString.Length > 0)
      {
        LoggerFormatParser parse = new LoggerFormatParser();
        if (config.ConfigType == Config.ConfigTypes.Log4JLog4Net)
        {
          parse.ParseLog4J4NetFormatString(config.LoggerConfigString);
        }
        else if (config.ConfigType == Config.ConfigTypes.NLog)
        {
          parse.ParseNLogFormatString(config.LoggerConfigString);
        }
        // Only the first date, process id, thread (thread or threadid) and level field gets its
        // special column type; later duplicates stay Text.
        bool foundDate, foundThread, foundProcess, foundSeverity;
        foundDate = foundThread = foundProcess = foundSeverity = false;
        if (parse.ColInfoList.Count > 0)
        {
          for (int sub = 0; sub < parse.ColInfoList.Count; sub++)
          {
            ConfigColumn subCol = new ConfigColumn("");
            subCol.ColumnType = ConfigColumn.ColumnTypes.Text;
            subCol._loggerColumnTypeName = parse.ColInfoList[sub].Header;
            subCol.DisplayName = parse.ColInfoList[sub].Header;
            subCol._loggerSeparatorTrailing = parse.ColInfoList[sub].TrailingSeparator;
            subCol._loggerSeparatorLeading = parse.ColInfoList[sub].LeadingSeparator;
            subCol._loggerColumnMinLength = parse.ColInfoList[sub].MinLength;
            subCol._loggerColumnMaxLength = parse.ColInfoList[sub].MaxLength;

            // Only the part of the header before a colon is matched, so "date:x" is treated as
            // "date"; _loggerColumnTypeName keeps the full header.
            int index = subCol.DisplayName.IndexOf(":");
            if (index != -1)
            {
              subCol.DisplayName = subCol.DisplayName.Substring(0, index);
            }

            // Every date-like field is marked as a fixed-width DateTime field for parsing. Only
            // the first one becomes a DateTime column, which also gives it Date, Time and Delta
            // children and copies its format into config.DateFormat.
            if (subCol.DisplayName == "longdate" || subCol.DisplayName == "date" || subCol.DisplayName == "d" || subCol.DisplayName == "utcdate")
            {
              subCol._loggerColumnType = LoggerColumnTypes.DateTime;
              if (!foundDate)
              {
                subCol.ColumnType = ColumnTypes.DateTime;
                subCol._loggerColumnFormat = parse.ColInfoList[sub].FormatString;
                config.DateFormat = parse.ColInfoList[sub].FormatString;
                foundDate = true;
              }
              else
              {
                subCol.ColumnType = ColumnTypes.Text;
                subCol._loggerColumnFormat = parse.ColInfoList[sub].FormatString;
              }
            }
            else if (subCol.DisplayName == "processid")
            {
              if (!foundProcess)
              {
                foundProcess = true;
                subCol.ColumnType = ColumnTypes.ProcessId;
              }
              else
              {
                subCol.ColumnType = ColumnTypes.Text;
              }
            }
            else if (subCol.DisplayName == "threadid")
            {
              if (!foundThread)
              {
                foundThread = true;
                subCol.ColumnType = ColumnTypes.ThreadId;
              }
              else
              {
                subCol.ColumnType = ColumnTypes.Text;
              }
            }
            else if (subCol.DisplayName == "thread")
            {
              if (!foundThread)
              {
                foundThread = true;
                subCol.ColumnType = ColumnTypes.ThreadId;
              }
              else
              {
                subCol.ColumnType = ColumnTypes.Text;
              }
            }
            else if (subCol.DisplayName == "level")
            {
              if (!foundSeverity)
              {
                foundSeverity = true;
                subCol.ColumnType = ColumnTypes.Severity;
              }
              else
              {
                subCol.ColumnType = ColumnTypes.Text;
              }
            }
            else if (subCol.DisplayName == "p")
            {
              subCol.ColumnType = ColumnTypes.Severity;
            }
            else if (subCol.DisplayName == "stacktrace")
            {
              // Stacktrace and message fields keep the Text column type; only the logger type
              // changes, and that governs how LineColumnValues finds the end of a Stacktrace
              // field.
              subCol._loggerColumnType = LoggerColumnTypes.Stacktrace;
            }
            else if (subCol.DisplayName == "stacktracedetail")
            {
              subCol._loggerColumnType = LoggerColumnTypes.Stacktrace;
            }
            else if (subCol.DisplayName == "message" || subCol.DisplayName == "m")
            {
              subCol._loggerColumnType = LoggerColumnTypes.Message;
            }
            else
            {
              subCol.ColumnType = ColumnTypes.Text;
            }

            _columns.Add(subCol); 
          }
        }
      }
      else
      {
        // An empty layout string means each whole line is a single message column.
        ConfigColumn messageCol = new ConfigColumn("");
        messageCol.DisplayName = "message";
        messageCol.ColumnType = ColumnTypes.Text;
        messageCol._loggerColumnTypeName = "message";
        messageCol._loggerColumnType = LoggerColumnTypes.Generic;
        _columns.Add(messageCol);
      }
    }
    /// <summary>
    /// A real change of type discards all children. Switching to DateTime creates Date, Time and
    /// Delta children seeded with this column's input. Assigning the current type does nothing, so
    /// the existing children survive.
    /// </summary>
    public ColumnTypes ColumnType
    {
      get { return _columnType; }
      set
      {
        if (_columnType != value)
        {
          // Leaving DateTime makes the column visible again.
          if (_columnType == ColumnTypes.DateTime)
          {
            Visible = true;
          }

          _columnType = value;
          _columns.Clear();
          if (_columnType == ColumnTypes.DateTime)
          {
            ConfigColumn dateCol = new ConfigColumn(_input);
            dateCol._columnType = ColumnTypes.Date;
            dateCol.DisplayName = "Date";
            dateCol.Visible = true;
            _columns.Add(dateCol);

            ConfigColumn timeCol = new ConfigColumn(_input);
            timeCol._columnType = ColumnTypes.Time;
            timeCol.DisplayName = "Time";
            timeCol.Visible = true;
            _columns.Add(timeCol);

            ConfigColumn deltaCol = new ConfigColumn(_input);
            deltaCol._columnType = ColumnTypes.Delta;
            deltaCol.DisplayName = "Delta";
            deltaCol.Visible = true;
            _columns.Add(deltaCol);
          }
        }
      }
    }

    /// <summary>
    /// Returns the node at a depth-first pre-order index, where 0 is this node. A root with
    /// children A and B, where A has children A1 and A2, is numbered root 0, A 1, A1 2, A2 3, B 4.
    /// An index past the last node returns null.
    /// </summary>
    public ConfigColumn Find(int col)
    {
      int colPosition = 0;
      return Find(col, ref colPosition);
    }

    /// <summary>
    /// colPosition is shared across the recursion: each node entered without a match adds one, so
    /// after a subtree is searched the counter has moved past all of its nodes.
    /// </summary>
    private ConfigColumn Find(int col, ref int colPosition)
    {
      ConfigColumn subCol = null;

      if (colPosition == col)
      {
        subCol = this;
      }
      else
      {
        colPosition++;
        for (int sub = 0; sub < _columns.Count; sub++)
        {
          if (colPosition == col)
          {
            subCol = _columns[sub];
            break;
          }
          subCol = _columns[sub].Find(col, ref colPosition);
          if (subCol != null)
          {
            break;
          }
        }
      }
      return subCol;
    }
    
    /// <summary>
    /// Only in Columns mode is a DateTime column's sample Input parsed with config DateFormat; if
    /// that fails, a DataFormat error tagged with the column's display index is added. The check
    /// recurses into every child, and the list is only appended to.
    /// </summary>
    public void Validate(ref List<ConfigError> list, Config lfc)
    {
      if ((ColumnType == ColumnTypes.DateTime) && (lfc.ConfigType == Config.ConfigTypes.Columns))
      {
        DateTime date = DateTime.Now;
        if (!DateTime.TryParseExact(Input, lfc.DateFormat, null, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out date))
        {
          ConfigError err = new ConfigError((int)_columnDisplayIndex, ConfigError.ErrorTypes.DataFormat);
          list.Add(err);
        }
      }
      foreach (ConfigColumn subCol in _columns)
      {
        subCol.Validate(ref list, lfc);
      }
    }

    /// <summary>
    /// Returns the live list, so changes made by the caller alter the tree itself.
    /// </summary>
    public List<ConfigColumn> Columns
    {
      get { return _columns; }
    }

    /// <summary>
    /// Adds to count the number of nodes in this subtree, this one included, whose type equals
    /// type. The method only adds, so the caller must start count at 0.
    /// </summary>
    public void CheckTypeCount(ColumnTypes type, ref int count)
    {
      if (ColumnType == type)
      {
        count++;
      }
      for (int i = 0; i < _columns.Count; ++i)
      {
        _columns[i].CheckTypeCount(type, ref count);
      }
    }

    /// <summary>
    /// Returns whether dateString matches the exact format, whatever type the child has. The parsed
    /// value is stored in dateTime only when the child at columnIndex is a DateTime column. A null
    /// format provider means the current culture's formatting rules apply.
    /// </summary>
    private bool ParseDateColumn (int columnIndex, string dateString, string dateFormatString, ref System.Nullable<DateTime> dateTime)
    {
      bool success = false;

      int formatLen = dateFormatString.Length;
      // 'zzz' is actually 'zh:mm'
      if (dateFormatString.IndexOf("zzz") != -1)
      {
        formatLen += 3;
      }

      DateTime testTime = DateTime.Now;
      if (DateTime.TryParseExact(dateString, dateFormatString, null, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out testTime ))
      {
        if (_columns[columnIndex].ColumnType == ColumnTypes.DateTime)
        {
          // Building from Ticks keeps the clock value but sets Kind to Unspecified.
          dateTime = new DateTime(testTime.Ticks);
        }
        success = true;
      }
      else
      {
        success = false;
      }
      return success;
    }

    /// <summary>
    /// Returns the index just past match when source has match at index, and index unchanged
    /// otherwise. For example, source "[abc" with match "[" at index 0 returns 1.
    /// </summary>
    private int AdjustFirstColOffset(string source, string match, int index)
    {
      if (index == -1 || index > source.Length || string.IsNullOrEmpty(match) ||
            string.IsNullOrEmpty(source) || match.Length > source.Length)
      {
        return index;
      }
      for (int sub = 0; sub < match.Length; sub++)
      {
        if (index+sub > source.Length)
        {
          return index;
        }
        if (source[index + sub] != match[sub])
        {
          return index;
        }
      }
      return index + match.Length;
    }

    /// <summary>
    /// Returns count shortened by match.Length when the segment starting at index with length count
    /// ends with match, and count otherwise. For source "x|abc]", index 2, count 4 and match "]",
    /// it compares source[5] with ']' and returns 3.
    /// </summary>
    private int AdjustLastColCount(string source, string match, int index, int count)
    {
      if (index == -1 || index > source.Length || string.IsNullOrEmpty(match) ||
            string.IsNullOrEmpty(source) || match.Length > count)
      {
        return count;
      }
      for (int sub = 0; sub < match.Length; sub++)
      {
        if (index + sub > source.Length)
        {
          return count;
        }
        // lets see....  start -> trailing end.   right position (minus match.Length), plus loop counter.
        if (source[index + count - match.Length + sub] != match[sub])
        {
          return count;
        }
      }
      return count - match.Length;
    }

    /// <summary>
    /// Writes a start and a length for each child column into arrayColOffsets, at entries 2*col and
    /// 2*col+1, and parses the date field into dateTime. The array must have room for two entries
    /// per child. Returns false when the line cannot be split as configured or its date does not
    /// parse; entries for columns after the failing one are left as they were.
    /// </summary>
    public bool LineColumnValues(Config config, string line, ref int [] arrayColOffsets, ref System.Nullable<DateTime> dateTime, int dateTimeColIndex)
    {
      bool success = true;
      
      if (config.ConfigType == Config.ConfigTypes.Columns)
      {
        // basic parsing of line into columns 
        if (_separators.Length > 0)
        {
          // With separator "|", the line "a|bb|c" and three columns, the pairs are (0,1), (2,2)
          // and (5,1).
          int startIndex = 0;
          int nextIndex = 0;

          // get the first column
          nextIndex = line.IndexOf(_separators, startIndex);
          // A line without any separator is rejected here.
          if (nextIndex == -1)
          {
            success = false;
          }
          else
          {
            // The start marker is skipped once, at the start of the first field, so that field's
            // offset and length exclude it.
            if (!_ignoreSeparatorStart)
            {
              startIndex = AdjustFirstColOffset(line, SeparatorsStart, startIndex);
            }

            for (int col = 0; col < _columns.Count; col++)
            {
              // enough columns in the line?
              if (nextIndex != -1)
              {
                arrayColOffsets[col * 2 + 0] = startIndex;
                arrayColOffsets[col * 2 + 1] = (nextIndex - startIndex);
                startIndex = (nextIndex + _separators.Length);
                nextIndex = line.IndexOf(_separators, startIndex);
              }
              // ran out of columns, we'll have to add additional blank ones to our list
              else
              {
                // Once the last field has been taken, startIndex is reset to 0, so any further
                // column gets start 0 and length 0, an empty value.
                arrayColOffsets[col * 2 + 0] = startIndex;

                if (startIndex == 0)
                {
                  arrayColOffsets[col * 2 + 1] = 0;
                }
                else
                {
                  if (_ignoreSeparatorEnd == false && col == _columns.Count-1)
                  {
                    arrayColOffsets[col * 2 + 1] = AdjustLastColCount(line, SeparatorsEnd, startIndex, line.Length - startIndex);
                  }
                  else
                  {
                    arrayColOffsets[col * 2 + 1] = (line.Length - startIndex);
                  }
                  startIndex = 0;
                }
              }

              // The date column's text is trimmed and parsed with config.DateFormat. A failed
              // parse stops the loop and rejects the line.
              if (dateTimeColIndex == col)
              {
                string dateString = line.Substring(arrayColOffsets[col * 2 + 0], arrayColOffsets[col * 2 + 1]).Trim();

                success = ParseDateColumn(col, dateString, config.DateFormat, ref dateTime);
                if (!success)
                {
                  break;
                }
              }
            }
          }
        }
        else
        {
          // Without a separator the whole line is one column. Only when there are no children is
          // _input replaced and the single pair (0, line length) written; with children, nothing
          // is written and the result stays true.
          if (_columns.Count == 0)
          {
            int index = 0;
            _input = line;
            arrayColOffsets[index * 2 + 0] = 0;
            arrayColOffsets[index * 2 + 1] = _input.Length;
            ColumnDisplayIndex = 0;
          }
        }
      } // if columns parser
      else if (config.ConfigType == Config.ConfigTypes.Log4JLog4Net || config.ConfigType == Config.ConfigTypes.NLog)
      {
        // colOffset starts after the first field's leading separator and moves right past each
        // field and its trailing separator. Columns typed Date, Time or Delta are passed over, and
        // their entries are not written.
        int colOffset = 0;
        for (int searchColCtr = 0; searchColCtr < _columns.Count; searchColCtr++)
        {
          if (searchColCtr == 0)
          {
            if (_columns[searchColCtr]._loggerSeparatorLeading.Length > 0)
            {
              colOffset = _columns[searchColCtr]._loggerSeparatorLeading.Length;
            }
            else
            {
              colOffset = 0;
            }
          }

          if (_columns[searchColCtr].ColumnType != ColumnTypes.Date && _columns[searchColCtr].ColumnType != ColumnTypes.Time && _columns[searchColCtr].ColumnType != ColumnTypes.Delta)
          {
            if (_columns[searchColCtr]._loggerColumnType == LoggerColumnTypes.DateTime)
            {
              // A date field has a fixed width equal to its format's length. "HH:mm:ss zzz" is 12
              // characters but is read as 15, which fits output such as "12:34:56 +01:00".
              int dtFixedColLen = _columns[searchColCtr]._loggerColumnFormat.Length;
              // 'zzz' is actually 'zh:mm'
              if (_columns[searchColCtr]._loggerColumnFormat.IndexOf("zzz") != -1)
              {
                dtFixedColLen += 3;
              }

              // A line shorter than the fixed width is rejected.
              if (line.Length >= colOffset + dtFixedColLen)
              {
                string dateString = line.Substring(colOffset, dtFixedColLen);
                success = ParseDateColumn(searchColCtr, dateString, _columns[searchColCtr]._loggerColumnFormat, ref dateTime);
                if (!success)
                {
                  break;
                }

                arrayColOffsets[searchColCtr * 2 + 0] = colOffset;
                arrayColOffsets[searchColCtr * 2 + 1] = dtFixedColLen;
                // The trailing separator is assumed to follow the date directly and is skipped
                // without checking.
                colOffset += (dtFixedColLen + _columns[searchColCtr]._loggerSeparatorTrailing.Length);
              }
              else
              {
                success = false;
                break;
              }
            } // /date
            else if (_columns[searchColCtr]._loggerColumnType == LoggerColumnTypes.Stacktrace)
            {
              string trace = null;
              if (config.ConfigType == Config.ConfigTypes.NLog)
              {
                trace = _stackTraceSeparatorNLog;
              }
              else
              {
                trace = _stackTraceSeparatorLog4;
              }
							
              // Find the last instance of the logger stacktrace separator, use it as 
              // the base offset to start searching for the next separator
              int newStartOffset = colOffset;
              // Empty-bodied loop: it moves newStartOffset past each occurrence of the frame
              // separator in turn and stops just after the last one, or stays at colOffset if
              // there is none. For the NLog line "A => B => C|next" from offset 0, it stops at 10,
              // the index of "C".
              for (int i = -1; -1 != (i = line.IndexOf(trace, newStartOffset)); newStartOffset = i + trace.Length) ;

              // The field still starts at colOffset; only the search for its trailing separator
              // begins after the last frame separator.
              if (!ColumnOffsets(ref line, ref arrayColOffsets, ref searchColCtr, ref colOffset, newStartOffset))
              {
                success = false;
                break;
              }
            }
            else // not stacktrace or date
            {
              if (!ColumnOffsets(ref line, ref arrayColOffsets, ref searchColCtr, ref colOffset, colOffset))
              {
                success = false;
                break;
              }
            }
          } // /columntype != date,time, delta
        } // /for each config column
      } // /else log4jParser
      return success;
    }

    /// <summary>
    /// Computes one field's length, then moves columnOffset past the field and its trailing
    /// separator. The last child takes the rest of the line minus its trailing separator's length,
    /// and never less than 0. Any other child ends at the first trailing separator found from
    /// startOffset. For "INFO|hello" with trailing "|", field 0 gets (0,4) and the next field
    /// starts at 5.
    /// </summary>
    private bool ColumnOffsets(ref string line, ref int[] arrayColOffsets, ref int columnIndex, ref int columnOffset, int startOffset)
    {
      bool success = true;
      int lineSegmentLen = 0;
      if (columnIndex == _columns.Count - 1)
      {
        lineSegmentLen = Math.Max(0, line.Length - columnOffset - _columns[columnIndex]._loggerSeparatorTrailing.Length);
      }
      else
      {
        // A start past the end would make IndexOf throw, so it is treated as not found, which
        // fails the line.
        int searchTrailingSepIdx = startOffset > line.Length ? -1 : line.IndexOf(_columns[columnIndex]._loggerSeparatorTrailing, startOffset);
        if (searchTrailingSepIdx == -1)
        {
          success = false;
        }
        else
        {
          // An empty trailing separator is found at startOffset itself, so a plain field's length
          // comes out 0 here and is widened to the rest of the line below.
          lineSegmentLen = searchTrailingSepIdx - columnOffset;
          // A field shorter than its minimum is widened to it; with a minimum of 5, "INFO" is
          // given length 5.
          if (lineSegmentLen < _columns[columnIndex]._loggerColumnMinLength && _columns[columnIndex]._loggerColumnMinLength != -1)
          {
            lineSegmentLen = _columns[columnIndex]._loggerColumnMinLength;
          }
          // Skip this entirely if segment length is 0 AND there is not trailing separator
          if (lineSegmentLen == -1 || ((lineSegmentLen == 0) && _columns[columnIndex]._loggerSeparatorTrailing.Length == 0))
          {
            lineSegmentLen = line.Length - columnOffset;
          }
          else if (columnOffset + lineSegmentLen > line.Length)
          {
            // Clamped to the end of the line, for example when the minimum length is longer than
            // what remains.
            lineSegmentLen = line.Length - columnOffset;
          }
        }
      }

      if (success)
      {
        arrayColOffsets[columnIndex * 2 + 0] = columnOffset;
        arrayColOffsets[columnIndex * 2 + 1] = lineSegmentLen;
        columnOffset += (lineSegmentLen + _columns[columnIndex]._loggerSeparatorTrailing.Length);
      }

      return success;
    }

    /// <summary>
    /// In logger modes, a line is accepted only if it starts with the first field's leading
    /// separator, when that field has one. Every line passes in Columns mode.
    /// </summary>
    public bool IsValidLine(Config config, string line)
    {
      bool success = true;
      if (config.ConfigType == Config.ConfigTypes.Log4JLog4Net || config.ConfigType == Config.ConfigTypes.NLog)
      {
        if (_columns.Count > 0 && !string.IsNullOrEmpty(_columns[0]._loggerSeparatorLeading))
        {
          if (!line.StartsWith(_columns[0]._loggerSeparatorLeading))
          {
            success = false;
          }
        }
      }
      return success;
    }
    
    /// <summary>
    /// Appends the leaf columns under this node to list, in depth-first order; a node with no
    /// children adds itself. A root with children Level and a DateTime column appends Level, Date,
    /// Time and Delta. The list is not cleared, and columns that are not visible are included.
    /// </summary>
    public void GetDisplayColumns(ref List<ConfigColumn> list)
    {
      for (int i = 0; i < _columns.Count; i++)
      {
        if (_columns[i].Columns.Count == 0)
        {
          list.Add(_columns[i]);
        }
        else
        {
          _columns[i].GetDisplayColumns(ref list);
        }
      }
      if (_columns.Count == 0)
      {
        list.Add(this);
      }
    }

    /// <summary>
    /// Loads this node and then, recursively, its children from one ConfigColumn element, reading
    /// each value from a named child element. Any exception is logged and not rethrown, so a bad
    /// file can leave the column partly filled.
    /// </summary>
    public void XmlRead(XmlNode nodeConfigCol)
    {
      try
      {
        int val = 0;
        int loggerColumnTypeValue = 0;
        bool tabSeparator = false;
        int spaceSeparator = 0;
        bool loggerLeadingModified = false;
        bool loggerTrailingModified = false;

        if (nodeConfigCol != null)
        {
          XmlHelper.FirstChildValue(nodeConfigCol, _nodeSeparators, ref _separators);
          XmlHelper.FirstChildValue(nodeConfigCol, _nodeSeparatorsStart, ref _separatorsStart);
          XmlHelper.FirstChildValue(nodeConfigCol, _nodeSeparatorsEnd, ref _separatorsEnd);
          XmlHelper.FirstChildValue(nodeConfigCol, _nodeTabSeparator, ref tabSeparator);
          // A tab flag appends a tab to the separator. A positive space count then replaces the
          // whole separator with that many spaces.
          if (tabSeparator)
          {
            _separators += "\t";
          }
          XmlHelper.FirstChildValue(nodeConfigCol, _nodeSpaceSeparator, ref spaceSeparator);
          if (spaceSeparator > 0)
          {
            _separators = "";
            for (int i = 0; i < spaceSeparator; ++i)
            {
              _separators += " ";
            }
          }
          // Computed after the tab and space adjustments so that the comparison uses the final
          // separator.
          _ignoreSeparatorStart = (_separators == _separatorsStart || string.IsNullOrEmpty(_separatorsStart));
          _ignoreSeparatorEnd = (_separators == _separatorsEnd || string.IsNullOrEmpty(_separatorsEnd));
          XmlHelper.FirstChildValue(nodeConfigCol, _nodeDisplayName, ref _displayName);
          XmlHelper.FirstChildValue(nodeConfigCol, _nodeVisible, ref _visible);
          XmlHelper.FirstChildValue(nodeConfigCol, _nodeColumnWidth, ref _columnDisplayWidth);
          XmlHelper.FirstChildValue(nodeConfigCol, _nodeColumnDisplayOrder, ref _columnDisplayOrder);
          XmlHelper.FirstChildValue(nodeConfigCol, _nodeColumnType, ref val);
          XmlHelper.FirstChildValue(nodeConfigCol, _nodeColumnLoggerColumnTypeName, ref _loggerColumnTypeName);
          XmlHelper.FirstChildValue(nodeConfigCol, _nodeColumnLoggerColumnType, ref loggerColumnTypeValue);
          XmlHelper.FirstChildValue(nodeConfigCol, _nodeColumnLoggerSeparatorLeadingString, ref _loggerSeparatorLeading);
          XmlHelper.FirstChildValue(nodeConfigCol, _nodeColumnLoggerSeparatorsLeadingModified, ref loggerLeadingModified);
          XmlHelper.FirstChildValue(nodeConfigCol, _nodeColumnLoggerSeparatorTrailingString, ref _loggerSeparatorTrailing);
          XmlHelper.FirstChildValue(nodeConfigCol, _nodeColumnLoggerSeparatorsTrailingModified, ref loggerTrailingModified);
          XmlHelper.FirstChildValue(nodeConfigCol, _nodeColumnLoggerFormat, ref _loggerColumnFormat);
          XmlHelper.FirstChildValue(nodeConfigCol, _nodeColumnLoggerMinLength, ref _loggerColumnMinLength);
          XmlHelper.FirstChildValue(nodeConfigCol, _nodeColumnLoggerMaxLength, ref _loggerColumnMaxLength);

          // XmlWrite saves a whitespace-only separator with one extra character in front; when the
          // flag is set, that character is removed here.
          if (loggerLeadingModified)
          {
            _loggerSeparatorLeading = _loggerSeparatorLeading.Substring(1);
          }

          if (loggerTrailingModified)
          {
            _loggerSeparatorTrailing = _loggerSeparatorTrailing.Substring(1);
          }

          // Casting an int to an enum accepts any value, including values that no member has.
          _columnType = (ColumnTypes)val;
          _loggerColumnType = (LoggerColumnTypes)loggerColumnTypeValue;

          XmlNode nodeConfigCols = null;
          // Children are replaced, not merged. Every child node of the ConfigColumns element is
          // read as a column, whatever its name, and the list follows the XML order.
          _columns.Clear();
          if ((nodeConfigCols = nodeConfigCol.SelectSingleNode(_nodeConfigCols)) != null)
          {
            foreach (XmlNode node in nodeConfigCols)
            {
              ConfigColumn subCol = new ConfigColumn();
              _columns.Add(subCol);
              subCol.XmlRead(node);
            }
          }
        }
      }
      catch (Exception excep)
      {
        _logger.Error("Error occurred processing config file: " + excep.ToString());
      }
    }

    /// <summary>
    /// Writes this node as a ConfigColumn element containing a nested ConfigColumns element that
    /// holds its children, recursively; XmlRead reads this same layout back.
    /// </summary>
    public void XmlWrite(XmlTextWriter textWriter)
    {
      try
      {
        // Check for tab separator
        bool tabSeparator = false;
        int spaceSeparator = 0;
        string separators = _separators;
        // Tabs are stored as a flag and removed from the text, and a remainder made only of spaces
        // is stored as a count. So "\t" gives flag 1, empty text and count 0, while "   " gives
        // count 3.
        if (separators.Contains("\t"))
        {
          tabSeparator = true;
          separators = separators.Replace("\t", "");
        }
        if (separators.Replace(" ", "") == "")
        {
          spaceSeparator = separators.Length;
        }

        textWriter.WriteStartElement(_nodeConfigCol);
        XmlHelper.AddNode(textWriter, _nodeSeparators, separators);
        XmlHelper.AddNode(textWriter, _nodeSeparatorsStart, _separatorsStart);
        XmlHelper.AddNode(textWriter, _nodeSeparatorsEnd, _separatorsEnd);
        XmlHelper.AddNode(textWriter, _nodeTabSeparator, (tabSeparator ? 1 : 0).ToString());
        XmlHelper.AddNode(textWriter, _nodeSpaceSeparator, spaceSeparator.ToString());
        XmlHelper.AddNode(textWriter, _nodeDisplayName, _displayName);
        XmlHelper.AddNode(textWriter, _nodeVisible, (_visible ? 1 : 0).ToString());
        XmlHelper.AddNode(textWriter, _nodeColumnType, ((int)_columnType).ToString());
        XmlHelper.AddNode(textWriter, _nodeColumnWidth, _columnDisplayWidth.ToString());
        XmlHelper.AddNode(textWriter, _nodeColumnDisplayOrder, _columnDisplayOrder.ToString());
        XmlHelper.AddNode(textWriter, _nodeColumnLoggerColumnTypeName, _loggerColumnTypeName);
        XmlHelper.AddNode(textWriter, _nodeColumnLoggerColumnType, ((int)_loggerColumnType).ToString());
        bool leadingModified = false;
        // A whitespace-only separator is written with "x" in front and a flag set, so the element
        // text is never whitespace only, which XML readers may drop. For example, " " is stored as
        // "x ". Other separators are written unchanged.
        string trimmed = _loggerSeparatorLeading.Trim();
        if (trimmed.Length == 0 && _loggerSeparatorLeading.Length > 0)
        {
          trimmed = "x" + _loggerSeparatorLeading;
          leadingModified = true;
        }
        else
        {
          trimmed = _loggerSeparatorLeading;
        }
        XmlHelper.AddNode(textWriter, _nodeColumnLoggerSeparatorsLeadingModified, (leadingModified ? 1 : 0).ToString());
        XmlHelper.AddNode(textWriter, _nodeColumnLoggerSeparatorLeadingString, trimmed);
        bool trailingModified = false;
        trimmed = _loggerSeparatorTrailing.Trim();
        if (trimmed.Length == 0 && _loggerSeparatorTrailing.Length > 0)
        {
          trimmed = "x" + _loggerSeparatorTrailing;
          trailingModified = true;
        }
        else
        {
          trimmed = _loggerSeparatorTrailing;
        }
        XmlHelper.AddNode(textWriter, _nodeColumnLoggerSeparatorsTrailingModified, (trailingModified ? 1 : 0).ToString());
        XmlHelper.AddNode(textWriter, _nodeColumnLoggerSeparatorTrailingString, trimmed);
        XmlHelper.AddNode(textWriter, _nodeColumnLoggerFormat, _loggerColumnFormat);
        XmlHelper.AddNode(textWriter, _nodeColumnLoggerMinLength, _loggerColumnMinLength.ToString());
        XmlHelper.AddNode(textWriter, _nodeColumnLoggerMaxLength, _loggerColumnMaxLength.ToString());

        // The ConfigColumns element is written even when there are no children, and each call
        // closes both of its own elements, which keeps the nesting right through the recursion.
        textWriter.WriteStartElement(_nodeConfigCols);
        foreach (ConfigColumn subCol in _columns)
        {
          subCol.XmlWrite(textWriter);
        }
        textWriter.WriteEndElement();
        textWriter.WriteEndElement();
      }
      catch (Exception excep)
      {
        _logger.Error("Error occurred saving config file: " + excep.ToString());
      }
    }
  } // /ConfigColumn

  /// <summary>
  /// One validation result: an error kind plus a number. The number Validate stores in Line is the
  /// column's display index.
  /// </summary>
  public class ConfigError
  {
    public enum ErrorTypes 
    { 
      NoError, 
      DataFormat,
      ConfigurationName,
      ConfigurationNameEmpty,
      DuplicateTypeSeverity,
      DuplicateTypeDateTime,
      DuplicateTypeProcessId,
      DuplicateTypeThreadId
    };
    private int _line;
    private ErrorTypes _errorType;

    public ConfigError(int line, ErrorTypes errorType)
    {
      _line = line;
      _errorType = errorType;
    }

    public int Line
    {
      get { return _line; }
    }

    public ErrorTypes ErrorType
    {
      get { return _errorType; }
    }
    /// <summary>
    /// NoError, or any value not listed below, gives an empty string.
    /// </summary>
    public string Message()
    {
      string msg = "";
      switch (_errorType)
      {
        case ErrorTypes.DuplicateTypeSeverity:
          msg = "You can only have one column defined as a 'Severity' type.";
          break;
        case ErrorTypes.DuplicateTypeDateTime:
          msg = "You can only have one column defined as a 'Date/Time' type.";
          break;
        case ErrorTypes.DuplicateTypeProcessId:
          msg = "You can only have one column defined as a 'Process Id' type.";
          break;
        case ErrorTypes.DuplicateTypeThreadId:
          msg = "You can only have one column defined as a 'Thread Id' type.";
          break;
        case ErrorTypes.DataFormat:
          msg = "The date format you entered is invalid.";
          break;
        case ErrorTypes.ConfigurationName:
          msg = "The configuration name you entered is invalid.";
          break;
        case ErrorTypes.ConfigurationNameEmpty:
          msg = "The configuration name cannot be blank.";
          break;
      }
      return msg;
    }
  }
}
