using System;
using System.Collections.Generic;
using System.Xml;

namespace Bellavex.LogParser
{
   /// <summary>Column parsing for logs that contain columns of text separated by a set of characters.</summary>
   public class ParserColumnsSeparator : ParserColumns
   {
      public const string NodeConfigCol = "ConfigColumn";
      const string NodeConfigCols = "ConfigColumns";
      const string NodeSeparators = "Separators";
      const string NodeQuotedStrings = "QuotedStrings";
      const string NodeSeparatorsStart = "SeparatorsStart";
      const string NodeSeparatorsEnd = "SeparatorsEnd";
      const string NodeTabSeparator = "Separator";
      const string NodeSpaceSeparator = "SpaceSeparator";
      string _input;

      /// <summary>Constructor</summary>
      public ParserColumnsSeparator()
      {
         Input = string.Empty;
         Separators = string.Empty;
         LinePrefix = string.Empty;
         LineSuffix = string.Empty;

         QuotedStrings = false;
      }

      /// <summary>Constructor</summary>
      /// <param name="from"></param>
      public ParserColumnsSeparator(ParserColumnsSeparator from)
         : this()
      {
         // Input is set while Separators is still empty, so the setter does not split it.
         // SetSeparators then splits it and builds columns from the values.
         Input = from.Input;
         SetSeparators(from.Separators, from.LinePrefix, from.LineSuffix, from.QuotedStrings);

         //copy settings for columns
         foreach (ParserColumn columnFrom in from.Columns)
         {
            _columns.Add(new ParserColumn(columnFrom));
         }
      }

      /// <summary>Specify if the column values are inside double quotes?</summary>
      public bool QuotedStrings { get; private set; }

      /// <summary>Contains the text that separates the columns.</summary>
      public string Separators { get; private set; }

      /// <summary>Contains string that is the starting portion of a log line. Parser copy will be entirely removed.</summary>
      public string LinePrefix { get; private set; }

      /// <summary>Contains string that is the ending portion of a log line. Parser copy will be entirely removed.</summary>
      public string LineSuffix { get; private set; }

      /// <summary>Determine if either the LinePrefix or LineSuffix are same or blank, skip the work to check for them in columns.</summary>
      bool IgnoreLinePrefix
      {
         // A prefix equal to the separator text, or an empty one, is never stripped. The same rule
         // applies to the suffix below.
         get { return (this.Separators == this.LinePrefix || string.IsNullOrEmpty(this.LinePrefix)); }
      }

      /// <summary>Determine if either the LinePrefix or LineSuffix are same or blank, skip the work to check for them in columns.</summary>
      bool IgnoreLineSuffix
      {
         get { return (this.Separators == this.LineSuffix || string.IsNullOrEmpty(this.LineSuffix)); }
      }

      /// <summary>2nd level compare, child class, properties equals comparison. Had to add this to avoid Resharper warnings about same code block. Also must use
      ///    'new' to force compiler to use child class comparison in list object search. This does properties equality comparison, after we check to see if
      ///    object is the right type.
      /// </summary>
      /// <param name="other"></param>
      /// <returns></returns>
      protected bool Equals(ParserColumnsSeparator other)
      {
         // Input and all separator settings must match before the base comparison runs.
         if (other.Input != this.Input ||
             other.Separators != this.Separators ||
             other.LinePrefix != this.LinePrefix ||
             other.LineSuffix != this.LineSuffix ||
             other.QuotedStrings != this.QuotedStrings)
            return false;
         return base.Equals(other);
      }

      /// <summary>1st level compare, object property verification. This will call the child class / properties equals comparsion.</summary>
      /// <param name="obj"></param>
      /// <returns></returns>
      public override bool Equals(object obj)
      {
         if (obj == null)
            return false;
         if (ReferenceEquals(this, obj))
            return true;
         // The types must match exactly, so an instance of a derived class never equals a
         // ParserColumnsSeparator.
         if (obj.GetType() != this.GetType())
            return false;
         return Equals((ParserColumnsSeparator)obj);
      }

      /// <summary>Required for == and != comparisons.</summary>
      /// <returns></returns>
      public override int GetHashCode()
      {
         return base.GetHashCode();
      }

      /// <summary>Equal comparison using the child class Equals method, if it has same parent object types.</summary>
      /// <param name="left"></param>
      /// <param name="right"></param>
      /// <returns></returns>
      public static bool operator ==(ParserColumnsSeparator left, ParserColumnsSeparator right)
      {
         return object.Equals(left, right);
      }

      /// <summary>Not equal comparison using the child class Equals method, if it has same parent object types.</summary>
      /// <param name="left"></param>
      /// <param name="right"></param>
      /// <returns></returns>
      public static bool operator !=(ParserColumnsSeparator left, ParserColumnsSeparator right)
      {
         return !object.Equals(left, right);
      }

      /// <summary>Remove double quotes from beginning/end of text, if present.</summary>
      /// <param name="value"></param>
      public override void RemoveQuotesIfNeeded(ref string value)
      {
         //remove quotes from text if present
         if (this.QuotedStrings && value.Length >= 2)
         {
            if ((value[0] == '\"') && (value[value.Length - 1] == '\"') && value.Length >= 2) //also make sure before [0] .. there is something
               value = value.Substring(1, value.Length - 2);

            // This runs even when no outer quotes were removed. Doubled quotes are collapsed, so
            // "a""b" becomes a"b.
            value = value.Replace("\"\"", "\"");
         }
      }

      /// <summary>Represents the text/string of the input log line being parsed.</summary>
      public string Input
      {
         get { return _input; }
         set
         {
            _input = value;
            if (!string.IsNullOrEmpty(this.Separators))
            {
               string[] colVals = GetColumnValues(this.Input);

               // A line holding no separator leaves the column values as they were. Values past
               // _columns.Count are dropped, and the suffix is removed only when the last value
               // has a column to land in.
               if (colVals.Length > 1)
               {
                  for (int i = 0; i < colVals.Length; i++)
                  {
                     if (i >= _columns.Count)
                        break; //avoid overshoot

                     string colValue = colVals[i];
                     RemovePrefixIfNeeded(ref colValue, i);
                     RemoveSuffixIfNeeded(ref colValue, i, colVals.Length);
                     _columns[i].ColumnValue = colValue;
                  }
               }
            }
         }
      }

      /// <summary>if specified then remove prefix</summary>
      /// <param name="colValue"></param>
      /// <param name="index"></param>
      void RemovePrefixIfNeeded(ref string colValue, int index)
      {
         if (!IgnoreLinePrefix)
         {
            if (index == 0 && this.LinePrefix.Length > 0)
            {
               if (colValue.IndexOf(this.LinePrefix) == 0)
               {
                  colValue = colValue.Substring(this.LinePrefix.Length);
               }
            }
         }
      }

      /// <summary>if specified then remove suffix</summary>
      /// <param name="colValue"></param>
      /// <param name="index"></param>
      /// <param name="columnCount"></param>
      void RemoveSuffixIfNeeded(ref string colValue, int index, int columnCount)
      {
         //if specified then remove suffix
         if (!IgnoreLineSuffix)
         {
            if (index == columnCount - 1 && this.LineSuffix.Length > 0)
            {
               // Searching from Length minus the suffix length leaves room only for a match that
               // ends the value.
               if (colValue.Length >= this.LineSuffix.Length && colValue.IndexOf(this.LineSuffix, colValue.Length - this.LineSuffix.Length) != -1)
               {
                  colValue = colValue.Substring(0, colValue.Length - this.LineSuffix.Length);
               }
            }
         }
      }

      /// <summary>Validate a single line parsed from the log file, to see if it is a valid log line.</summary>
      /// <param name="list"></param>
      /// <param name="parserDef"></param>
      public override void Validate(ref List<ParserError> list, IParserDefinition parserDef)
      {
         foreach (ParserColumn pc in _columns)
         {
            pc.Validate(ref list, parserDef);
         }
      }

      /// <summary>Get start + length offset and byte length of all columns for the given line, if this returns false we know the line
      ///    was a bad parse, so we just skip it and move on to the next line.
      /// </summary>
      /// <param name="parserDef"></param>
      /// <param name="line"></param>
      /// <param name="arrayColOffsets"></param>
      /// <param name="dateTime"></param>
      /// <param name="allowDateTimeError"></param>
      /// <param name="dateTimeError"></param>
      /// <returns></returns>
      public override bool LineColumnValues(IParserDefinition parserDef, string line, ref int[] arrayColOffsets, ref DateTime? dateTime,
         bool allowDateTimeError, out bool dateTimeError)
      {
         DateTime? dateOnlyVal;
         DateTime? timeOnlyVal;

         dateTimeError = false;

         if (this.Separators.Length <= 0)
         {
            //no seperators so just return the entire line as a single column value
            this.LineColumnValuesWhenNoSeparatorIsDefined(line, ref arrayColOffsets);
            return true;
         }

         int colOffset = 0;

         //find 1st separator string
         int colSepOffset = line.IndexOf(this.Separators, colOffset);

         if (colSepOffset == -1)
         {
            return false;
         }

         //sometimes the try catch blcok log statement is only in the 1st line, so the line prefix is not there on all lines
         //so we first try grab the line prefix to remove , and otherwise just use the current offsetc then move to the next
         //step, did line prefix not work... ok fine, try using only column offset
         if (!this.IgnoreLinePrefix)
         {
            colOffset = this.AdjustFirstColOffset(line, this.LinePrefix, colOffset);
         }

         dateOnlyVal = null;
         timeOnlyVal = null;

         bool loopSep = true;

         // Each column's start and length go into arrayColOffsets as a pair at [2*i] and [2*i+1],
         // so the array must hold at least 2 * _columns.Count entries. For a,b,c with separator
         // "," and four columns the pairs are (0,1), (2,1), (4,1) and (0,0). Once the line is used
         // up, every later column gets offset 0 and length 0.
         for (int currentColumnIndex = 0; currentColumnIndex < _columns.Count && loopSep; currentColumnIndex++)
         {
            var foundSeparatorInTextString = true;
            // The same column is retried while the separator found lies inside a quoted value. The
            // date column is parsed only once its span is final, and a failed date parse ends the
            // loop and rejects the line.
            do
            {
               if (colSepOffset != -1)
               {
                  foundSeparatorInTextString = this.LineColumnValuesFoundSeparator(line, ref arrayColOffsets,
                     currentColumnIndex, ref colOffset, ref colSepOffset);
               }
               else
               {
                  foundSeparatorInTextString = false;
                  this.LineColumnValuesDidNotFindSeparator(line, ref arrayColOffsets, currentColumnIndex, ref colOffset);
               }

               if (!foundSeparatorInTextString &&
                   (parserDef.DateTimeColumnIndex == currentColumnIndex || parserDef.DateColumnIndex == currentColumnIndex ||
                    parserDef.TimeColumnIndex == currentColumnIndex))
               {
                  // The date text is trimmed here and has its outer quotes stripped in
                  // ParseDateColumn.
                  var dateCol = line.Substring(arrayColOffsets[currentColumnIndex * 2],
                     arrayColOffsets[currentColumnIndex * 2 + 1]).Trim();
                  loopSep = this.ParseDateColumn(parserDef, currentColumnIndex, dateCol, ref dateTime, ref dateOnlyVal, ref timeOnlyVal);
               }
            } while (loopSep && foundSeparatorInTextString);
         }

         if (loopSep)
            this.GetDateTimeValue(parserDef, ref dateTime, ref dateOnlyVal, ref timeOnlyVal);

         return loopSep;
      }

      /// <summary>Handle when the column separator was found in the input text.</summary>
      /// <param name="line"></param>
      /// <param name="arrayColOffsets"></param>
      /// <param name="columnIndex"></param>
      /// <param name="columnOffset"></param>
      /// <param name="separatorIndex"></param>
      /// <returns></returns>
      bool LineColumnValuesFoundSeparator(string line, ref int[] arrayColOffsets, int columnIndex, ref int columnOffset, ref int separatorIndex)
      {
         // A column that opens with a double quote ends only at a separator preceded by a double
         // quote. For "a,b",c the comma after a is skipped and the column spans five characters,
         // both quotes included.
         if (this.IsQuotedColumn(columnOffset, line) && line[separatorIndex - 1] != '"')
         {
            separatorIndex = line.IndexOf(this.Separators, separatorIndex + 1);
            return true;
         }

         // The length excludes the separator. The next column begins just past the whole separator
         // text, which may be several characters.
         arrayColOffsets[(columnIndex * 2)] = columnOffset;
         arrayColOffsets[((columnIndex * 2) + 1)] = separatorIndex - columnOffset;

         columnOffset = separatorIndex + this.Separators.Length;
         separatorIndex = line.IndexOf(this.Separators, columnOffset);

         return false;
      }

      /// <summary>Handle when no column separator was found in the input text.</summary>
      /// <param name="line"></param>
      /// <param name="arrayColOffsets"></param>
      /// <param name="columnIndex"></param>
      /// <param name="columnOffset"></param>
      void LineColumnValuesDidNotFindSeparator(string line, ref int[] arrayColOffsets, int columnIndex, ref int columnOffset)
      {
         arrayColOffsets[(columnIndex * 2)] = columnOffset;

         // Offset 0 is set at the end of this method, so it marks a column after the line's text
         // ran out, and such columns get length 0.
         if (columnOffset == 0)
         {
            arrayColOffsets[((columnIndex * 2) + 1)] = 0;
            return;
         }

         //this one check is tui make sure there is something there, otherwise...Ignore line suffix if same as columnn sep or empty
         if (!this.IgnoreLineSuffix)
         {
            if (columnIndex == _columns.Count - 1)
            {
               arrayColOffsets[((columnIndex * 2) + 1)] = this.AdjustLastColCount(line, this.LineSuffix, columnOffset, (line.Length - columnOffset));
            }
            else
            {
               arrayColOffsets[((columnIndex * 2) + 1)] = line.Length - columnOffset;
            }
         }
         else
         {
            arrayColOffsets[((columnIndex * 2) + 1)] = line.Length - columnOffset;
         }

         columnOffset = 0;
      }

      /// <summary>Output parameters for datetime conversion results. Combines the separate date and time columns when the parser
      ///    definition has no combined datetime column.</summary>
      /// <param name="parserDef"></param>
      /// <param name="dateTime"></param>
      /// <param name="dateOnly"></param>
      /// <param name="timeOnly"></param>
      void GetDateTimeValue(IParserDefinition parserDef, ref DateTime? dateTime, ref DateTime? dateOnly, ref DateTime? timeOnly)
      {
         // This only applies when there is no combined datetime column, because a combined column
         // already set dateTime during parsing.
         if (parserDef.DateTimeColumnIndex == -1)
         {
            if (parserDef.DateColumnIndex != -1 && parserDef.TimeColumnIndex != -1)
            {
               // Both parts must have been parsed by now, since Value on a null DateTime? throws
               // InvalidOperationException. The result takes the year to day from one and the hour
               // to millisecond from the other, with DateTimeKind.Unspecified.
               DateTime datePart = dateOnly.Value;
               DateTime timePart = timeOnly.Value;

               dateTime = new DateTime(datePart.Year, datePart.Month, datePart.Day,
                  timePart.Hour, timePart.Minute, timePart.Second, timePart.Millisecond);
            }
            else if (parserDef.DateColumnIndex != -1)
            {
               dateTime = dateOnly;
            }
            else if (parserDef.TimeColumnIndex != -1)
            {
               dateTime = timeOnly;
            }
         }
      }

      /// <summary>Convert a datetime string value into a DateTime object, output pars are set here depending on the type of
      ///    date column coming in, either combined datetime column or separate date and time columns.
      /// </summary>
      /// <param name="parserDef"></param>
      /// <param name="columnIndex"></param>
      /// <param name="dateString"></param>
      /// <param name="dateTime"></param>
      /// <param name="dateOnly"></param>
      /// <param name="timeOnly"></param>
      /// <returns></returns>
      bool ParseDateColumn(IParserDefinition parserDef, int columnIndex, string dateString,
         ref DateTime? dateTime, ref DateTime? dateOnly, ref DateTime? timeOnly)
      {
         //remove quotes from datetime if present
         if (this.QuotedStrings && dateString.Length >= 2 && dateString[0] == '"' && dateString[dateString.Length - 1] == '"')
            dateString = dateString.Substring(1, dateString.Length - 2).Trim();

         // The combined datetime index is checked first, so it wins if the same index is also set
         // as the date or time column.
         if (parserDef.DateTimeColumnIndex == columnIndex)
         {
            return (base.ParseDateColumn(columnIndex, dateString, parserDef.DateTimeFormat, parserDef, ref dateTime));

         }
         else if (parserDef.DateColumnIndex == columnIndex)
         {
            return (base.ParseDateColumn(columnIndex, dateString, parserDef.DateFormat, parserDef, ref dateOnly));
         }
         else
         {
            return (parserDef.TimeColumnIndex == columnIndex && base.ParseDateColumn(columnIndex, dateString, parserDef.TimeFormat, parserDef, ref timeOnly));
         }
      }

      /// <summary>Check for quote character to indicate the following column is quoted.</summary>
      /// <param name="columnOffset"></param>
      /// <param name="line"></param>
      bool IsQuotedColumn(int columnOffset, string line)
      {
         if (this.QuotedStrings && columnOffset < line.Length)
         {
            if (line[columnOffset] == '"')
               return true;
         }

         return false;
      }

      /// <summary>output parameters, populate the line into a single line for the entire output line.</summary>
      /// <param name="line"></param>
      /// <param name="arrayColOffsets"></param>
      void LineColumnValuesWhenNoSeparatorIsDefined(string line, ref int[] arrayColOffsets)
      {
         // Only a parser with no columns gets the whole line as column 0. With columns defined,
         // the offsets are left as they were, yet the caller still returns true.
         if (_columns.Count == 0)
         {
            const int columnIndex = 0;
            // Separators is empty on this path, so setting Input stores the line without splitting
            // it.
            this.Input = line;
            arrayColOffsets[(columnIndex * 2)] = 0;
            arrayColOffsets[((columnIndex * 2) + 1)] = this.Input.Length;
         }
      }

      /// <summary>Set the new separator string. Also parse the input string using the new separator string,
      /// and create a new list of column objects.</summary>
      /// <param name="separators"></param>
      /// <param name="linePrefix"></param>
      /// <param name="lineSuffix"></param>
      /// <param name="quotedStrings"></param>
      public void SetSeparators(string separators, string linePrefix, string lineSuffix, bool quotedStrings)
      {
         this.Separators = separators;
         this.LinePrefix = linePrefix;
         this.LineSuffix = lineSuffix;
         this.QuotedStrings = quotedStrings;

         //create new list of columns
         _columns.Clear();

         // Separators must not be null here, since Length would throw NullReferenceException.
         if (this.Separators.Length > 0)
         {
            string[] colVals = GetColumnValues(this.Input);

            //only add new columns if there were more than 0 columns found.
            if (colVals.Length >= 1)
            {
               foreach (string t in colVals)
               {
                  ParserColumn pc = new ParserColumn(t);
                  _columns.Add(pc);
               }
            }
         }
      }

      /// <summary>Get all of the coumn values in the given string, using separators string as column delimiters.</summary>
      /// <param name="line"></param>
      /// <returns></returns>
      string[] GetColumnValues(string line)
      {
         // The helpers below slice this.Input, not line, so their offsets only line up when line
         // is Input, as it is in both callers.
         List<string> columns = new List<string>();

         int columnOffset = 0;

         //find 1st separator string
         int separatorIndex = line.IndexOf(this.Separators, columnOffset);

         //if no separators found, then just return whole thing in the column array
         if (separatorIndex == -1)
         {
            columns.Add(line);
            return columns.ToArray();
         }

         //find each separator string
         do
         {
            bool loop = true;

            while (loop)
            {
               loop = false;      //set false so this loop only continues when quotes where found

               //found separator at columnOffset as a character!!! so store the column value.
               if (separatorIndex != -1)
               {
                  // A true result means the separator fell inside a quoted value and the search
                  // moved on, so the same column is retried. With QuotedStrings set, a,"b,c"
                  // yields a and b,c.
                  if (loop = this.GetColumnValuesFoundSeparator(columns, ref columnOffset, ref separatorIndex))
                     continue;   //if found serparator matched a quote, then we know to match next quote
               }

               //no more separators found, so add the rest of the line as the last column
               if (separatorIndex == -1)
               {
                  this.GetColumnValuesDidNotFindSeparator(columns, columnOffset);
               }
            }
         } while (separatorIndex != -1);

         return columns.ToArray();
      }

      /// <summary>Handle case where column separator was found in the input text.</summary>
      /// <param name="columns"></param>
      /// <param name="columnOffset"></param>
      /// <param name="separatorIndex"></param>
      bool GetColumnValuesFoundSeparator(List<string> columns, ref int columnOffset, ref int separatorIndex)
      {
         if (this.IsQuotedColumn(columnOffset, this.Input) && this.Input[separatorIndex - 1] != '"')
         {
            separatorIndex = this.Input.IndexOf(this.Separators, separatorIndex + 1);
            return true;
         }

         string colValue = this.Input.Substring(columnOffset, separatorIndex - columnOffset);

         this.RemoveQuotesIfNeeded(ref colValue);

         columns.Add(colValue);

         columnOffset = separatorIndex + this.Separators.Length;
         separatorIndex = this.Input.IndexOf(this.Separators, columnOffset);

         return false;
      }

      /// <summary>Handle case where no column separator was found in the input text.</summary>
      /// <param name="columns"></param>
      /// <param name="columnOffset"></param>
      void GetColumnValuesDidNotFindSeparator(List<string> columns, int columnOffset)
      {
         // Offset 0 is reached here only when the first column opened with a quote and no closing
         // separator followed. That case yields an empty value rather than the rest of the line.
         if (columnOffset == 0)
         {
            columns.Add(string.Empty);
            return;
         }

         //because there is no more separators, then add rest of the string ... BUT remember ... If this line being parsed was part of a multi-line message, this will be called multiple times for newcol = 0

         string colValue = this.Input.Substring(columnOffset, this.Input.Length - columnOffset);

         this.RemoveQuotesIfNeeded(ref colValue);

         columns.Add(colValue);
      }

      /// <summary>Move the first column offset past the line prefix, if the line contains the prefix at that offset.</summary>
      /// <param name="source"></param>
      /// <param name="match"></param>
      /// <param name="index"></param>
      /// <returns></returns>
      int AdjustFirstColOffset(string source, string match, int index)
      {
         if ((index == -1) || (index > source.Length)
             || string.IsNullOrEmpty(match)
             || string.IsNullOrEmpty(source))
            return index;

         if (match.Length > source.Length)
            return index;

         for (int i = 0; i < match.Length; i++)
         {
            if (index + i > source.Length)
               return index;

            if (source[index + i] != match[i])
               return index;
         }

         // For [x] a,b with prefix "[x] " at index 0, the first column starts at 4. Any mismatch
         // leaves the index unchanged.
         return index + match.Length;
      }

      /// <summary>Shorten the last column length by the length of 'match', if the column ends with it.</summary>
      /// <param name="source"></param>
      /// <param name="match"></param>
      /// <param name="index"></param>
      /// <param name="count"></param>
      /// <returns></returns>
      int AdjustLastColCount(string source, string match, int index, int count)
      {
         if ((index == -1) || (index > source.Length)
             || string.IsNullOrEmpty(match)
             || string.IsNullOrEmpty(source))
            return count;

         if (match.Length > count)
            return count;

         for (int i = 0; i < match.Length; i++)
         {
            if (index + i > source.Length)
               return count;

            // This compares the last match.Length characters of the span [index, index + count).
            // For a,b; with suffix ";", index 2 and count 2, the result is 1.
            if (source[index + count - match.Length + i] != match[i])
               return count;
         }

         return count - match.Length;
      }

      /// <summary>Read configuration xml for log entry separator column definition and child column definitions.</summary>
      /// <param name="nodeConfigCol"></param>
      public void XmlRead(XmlNode nodeConfigCol)
      {
         try
         {
            int spaceSeparator = 0;

            //set default
            bool separatorTab = false;

            if (nodeConfigCol != null)
            {
               this.Separators = XmlHelper.FirstChildValue(nodeConfigCol, NodeSeparators, this.Separators);
               this.QuotedStrings = XmlHelper.FirstChildValue(nodeConfigCol, NodeQuotedStrings, this.QuotedStrings);
               this.LinePrefix = XmlHelper.FirstChildValue(nodeConfigCol, NodeSeparatorsStart, this.LinePrefix);
               this.LineSuffix = XmlHelper.FirstChildValue(nodeConfigCol, NodeSeparatorsEnd, this.LineSuffix);

               XmlHelper.FirstChildValue(nodeConfigCol, NodeTabSeparator, ref separatorTab);

               if (separatorTab)
               {
                  // The tab flag appends one tab after the Separators text.
                  this.Separators = this.Separators + "\t";
               }

               XmlHelper.FirstChildValue(nodeConfigCol, NodeSpaceSeparator, ref spaceSeparator);

               // A space count replaces the separator text entirely, including a tab appended just
               // above, so 3 gives three spaces.
               if (spaceSeparator > 0)
               {
                  this.Separators = string.Empty;

                  for (int i = 0; i < spaceSeparator; i++)
                  {
                     this.Separators = this.Separators + " ";
                  }
               }

               XmlNode nodeConfigColumns = null;

               _columns.Clear();

               if ((nodeConfigColumns = nodeConfigCol.SelectSingleNode(NodeConfigCols)) != null)
               {
                  foreach (XmlNode n in nodeConfigColumns)
                  {
                     ParserColumn pc = new ParserColumn();

                     // The column is added before its XML is read. If reading throws, it stays in
                     // the list with its defaults, the remaining columns are skipped, and the
                     // exception is only logged.
                     _columns.Add(pc);

                     pc.XmlRead(n);
                  }
               }
            }
         }
         catch (Exception ex)
         {
            // Errors are logged and not rethrown, and any fields already read stay changed.
            _logger.Error("Error occurred processing config file: " + ex.ToString());
         }
      }

      /// <summary>Write all of the configuration fields into XML fragment text. </summary>
      /// <param name="textWriter"></param>
      public void XmlWrite(XmlTextWriter textWriter)
      {
         try
         {
            bool separatorTab = false;
            int spaceSeparator = 0;
            string separators = this.Separators;

            // Every tab is removed here and stored only as the flag. XmlRead appends one tab at
            // the end, so the text round-trips unchanged only when it holds at most one tab,
            // placed last.
            if (separators.Contains("\t"))
            {
               separatorTab = true;
               separators = separators.Replace("\t", "");
            }

            string chk = separators.Replace(" ", "");
            // Text made only of spaces is also written as a count, which XmlRead uses to rebuild
            // it. An empty remainder gives count 0, which XmlRead ignores.
            if (chk == "")
            {
               spaceSeparator = separators.Length;
            }

            textWriter.WriteStartElement(NodeConfigCol);
            {
               XmlHelper.AddNode(textWriter, NodeSeparators, separators);
               XmlHelper.AddNode(textWriter, NodeSeparatorsStart, this.LinePrefix);
               XmlHelper.AddNode(textWriter, NodeSeparatorsEnd, this.LineSuffix);
               // Booleans are written as 1 or 0, the form XmlRead reads back.
               XmlHelper.AddNode(textWriter, NodeQuotedStrings, this.QuotedStrings ? 1.ToString() : 0.ToString());
               XmlHelper.AddNode(textWriter, NodeTabSeparator, separatorTab ? 1.ToString() : 0.ToString());
               XmlHelper.AddNode(textWriter, NodeSpaceSeparator, spaceSeparator.ToString());
               textWriter.WriteStartElement(NodeConfigCols);
               foreach (ParserColumn col in _columns)
               {
                  col.XmlWrite(textWriter);
               }

               textWriter.WriteEndElement();
            }
            textWriter.WriteEndElement();
         }
         catch (Exception ex)
         {
            // Errors are logged and not rethrown, so the caller gets no sign that the fragment is
            // incomplete.
            _logger.Error("Error occurred saving config file: " + ex.ToString());
         }
      }
   }
}
