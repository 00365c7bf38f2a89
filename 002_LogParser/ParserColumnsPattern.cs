using System;

namespace Bellavex.LogParser
{
   /// <summary>Used to break each line up into columns using a fixed length pattern.</summary>
   public class ParserColumnsPattern : ParserColumns
   {
      /// <summary>
      /// Separators inside a stack trace. The column ends only after the last one, so NLog and
      /// other layouts need different markers.
      /// </summary>
      const string _stackTraceSeparatorNLog = " => ";
      const string _stackTraceSeparatorLog4 = " > ";

      /// <summary>Constructor</summary>
      public ParserColumnsPattern()
      {
         Input = string.Empty;
      }

      /// <summary>Set equals to base class equals.</summary>
      /// <param name="other"></param>
      /// <returns></returns>
      protected bool Equals(ParserColumnsPattern other)
      {
         return base.Equals(other);
      }

      /// <summary>Check to see if object being compared has same data as this object.</summary>
      /// <param name="obj"></param>
      /// <returns></returns>
      public override bool Equals(object obj)
      {
         if (obj == null)
            return false;
         if (ReferenceEquals(this, obj))
            return true;
         if (obj.GetType() != GetType())
            return false;
         return Equals((ParserColumnsPattern)obj);
      }

      /// <summary>Not used.</summary>
      /// <returns></returns>
      public override int GetHashCode()
      {
         return base.GetHashCode();
      }

      /// <summary>Not used.</summary>
      /// <param name="left"></param>
      /// <param name="right"></param>
      /// <returns></returns>
      public static bool operator ==(ParserColumnsPattern left, ParserColumnsPattern right)
      {
         return Equals(left, right);
      }

      /// <summary>Not used.</summary>
      /// <param name="left"></param>
      /// <param name="right"></param>
      /// <returns></returns>
      public static bool operator !=(ParserColumnsPattern left, ParserColumnsPattern right)
      {
         return !Equals(left, right);
      }

      /// <summary>Input line being parsed. Most recent line.</summary>
      public string Input { get; set; }

      /// <summary>Using the columns input, create the column objects needed for parsing each line.</summary>
      public void CreateColumnsFromPattern(IParserDefinition def)
      {
         // Replaces the whole column list with one built from the definition.
         _columns = new ParserColumnsPatternCreate(def).CreateColumnList();
      }

      /// <summary>
      ///   Calculate the number of bytes for the current column. If a column separator is defined, then use the position of the next
      ///   separator to position column location. Otherwise use the pattern definition for the column length
      /// </summary>
      /// <param name="startOffset"></param>
      /// <param name="line"></param>
      /// <param name="arrayColOffsets"></param>
      /// <param name="columnIndex"></param>
      /// <param name="columnOffset"></param>
      /// <returns></returns>
      bool ArrayColumnOffsets(int startOffset, ref string line, ref int[] arrayColOffsets, ref int columnIndex, ref int columnOffset)
      {
         int numberOfBytes = 0;
         bool success = ColumnOffsetAndNumberOfBytes(startOffset, ref line, ref columnIndex, ref columnOffset, ref numberOfBytes);

         if (success)
         {
            //remember the offset and length of the column
            arrayColOffsets[(columnIndex*2)] = columnOffset;
            arrayColOffsets[((columnIndex*2) + 1)] = numberOfBytes;

            //Calculate the start offset of the next column, adding the length of the previous column and the next column delimiter length.
            columnOffset = columnOffset + numberOfBytes + _columns[columnIndex].PatternSeparatorTrailing.Length;
         }

         return success;
      }

      /// <summary>
      ///   Count the number of bytes (or chars) for the current column. For the last column the remainder of the line is used,
      ///   otherwise the column ends at the next trailing separator found from the given start offset.
      /// </summary>
      /// <param name="startOffset"></param>
      /// <param name="line"></param>
      /// <param name="columnIndex"></param>
      /// <param name="columnOffset"></param>
      /// <param name="numberOfBytes"></param>
      /// <returns></returns>
      bool ColumnOffsetAndNumberOfBytes(int startOffset, ref string line, ref int columnIndex, ref int columnOffset, ref int numberOfBytes)
      {
         numberOfBytes = 0;
         bool success = true;
         if (columnIndex == _columns.Count - 1)
         {
            //last column. so get the remainder of the line.
            numberOfBytes = line.Length - columnOffset - _columns[columnIndex].PatternSeparatorTrailing.Length;
         }
         else
         {
            // The search starts at startOffset, not columnOffset, so the stack-trace caller can
            // skip separators inside the trace.
            int separatorPos = line.IndexOf(_columns[columnIndex].PatternSeparatorTrailing, startOffset);

            // A missing separator fails the whole line.
            if (separatorPos == -1)
               success = false;
            else
               GetPositionOfTheLastByteInColumn(separatorPos, line, columnIndex, columnOffset, ref numberOfBytes);
         }

         return success;
      }

      /// <summary>
      ///   Get the position where this column ends
      /// </summary>
      /// <param name="separatorPos"></param>
      /// <param name="line"></param>
      /// <param name="columnIndex"></param>
      /// <param name="columnOffset"></param>
      /// <param name="numberOfBytes"></param>
      void GetPositionOfTheLastByteInColumn(int separatorPos, string line, int columnIndex, int columnOffset, ref int numberOfBytes)
      {
         // Raising the length to the minimum can carry the column past the separator that was
         // found.
         numberOfBytes = separatorPos - columnOffset;

         //if column length is less than minimim, set to min length
         if (numberOfBytes < _columns[columnIndex].PatternColumnMinLength && _columns[columnIndex].PatternColumnMinLength != -1)
            numberOfBytes = _columns[columnIndex].PatternColumnMinLength;

         //if the length is -1 ... or if it is 0, and the line does not have any trailing separator text, then get the number of bytes til end of line
         if (numberOfBytes == -1 || ((numberOfBytes == 0) && (_columns[columnIndex].PatternSeparatorTrailing.Length == 0)))
         {
            numberOfBytes = line.Length - columnOffset;

            return;
         }

         // Clamps the length so the column never runs past the line.
         if (columnOffset + numberOfBytes > line.Length)
            numberOfBytes = line.Length - columnOffset;
      }

      /// <summary>
      ///   Get start + length offset and byte length of all columns for the given line, if this returns false we know the line
      ///   was a bad parse, so we just skip it and move on to the next line.
      /// </summary>
      /// <param name="def"></param>
      /// <param name="line"></param>
      /// <param name="arrayColOffsets"></param>
      /// <param name="dateTime"></param>
      /// <param name="allowDateTimeError"></param>
      /// <param name="dateTimeError"></param>
      public override bool LineColumnValues(IParserDefinition def, string line, ref int[] arrayColOffsets, ref DateTime? dateTime,
         bool allowDateTimeError, out bool dateTimeError)
      {
         bool success = true;

         dateTimeError = false;
         int columnOffset = 0;
         for (int i = 0; i < _columns.Count; i++)
         {
            if (i == 0)
            {
               // The first column starts after its leading separator.
               columnOffset = ColumnOffsetOfFirstColumn();
            }

            // A failed date column returns immediately, and any other failed column breaks out.
            // Both give false. With allowDateTimeError, dateTimeError can be true while the line
            // still succeeds.
            if (_columns[i].PatternColumnType == ParserColumn.PatternColumnTypes.DateTime)
            {
               //cronvert the textual date/time value into a datetime value.
               if (!ColumnOffsetsForDateTime(def, line, ref arrayColOffsets, ref dateTime, allowDateTimeError,
                  out dateTimeError, ref columnOffset, ref i))
                  return false;
            }
            else if (_columns[i].PatternColumnType == ParserColumn.PatternColumnTypes.Stacktrace)
            {
               if (!ColumnOffsetsForStackTrace(def.ParserType, line, ref arrayColOffsets, ref columnOffset, ref i))
               {
                  success = false;
                  break;
               }
            }
            else
            {
               if (!ArrayColumnOffsets(columnOffset, ref line, ref arrayColOffsets, ref i, ref columnOffset))
               {
                  success = false;
                  break;
               }
            }
         }

         return success;
      }

      /// <summary>Get the offsets for a column that is the date time column for the log line.</summary>
      /// <param name="def"></param>
      /// <param name="line"></param>
      /// <param name="arrayColOffsets"></param>
      /// <param name="dateTime"></param>
      /// <param name="allowDateTimeError"></param>
      /// <param name="dateTimeError"></param>
      /// <param name="columnOffset"></param>
      /// <param name="index"></param>
      /// <returns></returns>
      bool ColumnOffsetsForDateTime(IParserDefinition def, string line, ref int[] arrayColOffsets,
         ref DateTime? dateTime, bool allowDateTimeError, out bool dateTimeError, ref int columnOffset, ref int index)
      {
         dateTimeError = false;

         //get col length. The date format may use a variable length timezone to calculate from the sep characters.
         int colLength = _columns[index].PatternColumnFormat.Length;
         // Each "zzz" character maps to one character, but an offset such as "+01:00" is six
         // characters, hence +3.
         if (_columns[index].PatternColumnFormat.IndexOf("zzz") != -1)
            colLength += 3;
         // A line too short for the date fails even when date errors are allowed.
         if (line.Length >= (columnOffset + colLength))
         {
            string dateStr = line.Substring(columnOffset, colLength);
            if (!ParseDateColumn(index, dateStr, _columns[index].PatternColumnFormat, def, ref dateTime))
            {
               dateTimeError = true;
               if (!allowDateTimeError)
                  return false;
            }
         }
         else
         {
            return false;
         }

         //remember the offset and length of the column
         arrayColOffsets[(index*2)] = columnOffset;
         arrayColOffsets[((index*2) + 1)] = colLength;

         //Calculate the start offset of the next column, adding the length of the previous column and the next column delimiter length.
         columnOffset = columnOffset + colLength + _columns[index].PatternSeparatorTrailing.Length;
         return true;
      }

      /// <summary>Get the offsets for a column that is the stacktrace column.</summary>
      /// <param name="parserType"></param>
      /// <param name="line"></param>
      /// <param name="arrayColOffsets"></param>
      /// <param name="columnOffset"></param>
      /// <param name="index"></param>
      /// <returns></returns>
      bool ColumnOffsetsForStackTrace(ParserDefinition.ParserTypes parserType, string line, ref int[] arrayColOffsets,
         ref int columnOffset, ref int index)
      {
         string stackTraceSeparator = null;
         if (parserType == ParserDefinition.ParserTypes.NLog)
            stackTraceSeparator = _stackTraceSeparatorNLog;
         else
            stackTraceSeparator = _stackTraceSeparatorLog4;

         //skip past the last occurance of the stack trace separator, so the column ends after the whole stack trace.
         int offset = columnOffset;
         int last = 0;
         // For "a => b => c|x" the search moves past the last " => ", so the column separator is
         // looked for from "c" onward. With no marker, the search starts at columnOffset.
         while ((last = line.IndexOf(stackTraceSeparator, offset)) != -1)
            offset = last + stackTraceSeparator.Length;
         return ArrayColumnOffsets(offset, ref line, ref arrayColOffsets, ref index, ref columnOffset);
      }

      /// <summary>Get the first offset to a log line, counting from the beginning.</summary>
      /// <returns></returns>
      int ColumnOffsetOfFirstColumn()
      {
         int columnOffset;
         if (_columns[0].PatternSeparatorLeading.Length > 0)
            columnOffset = _columns[0].PatternSeparatorLeading.Length;
         else
            columnOffset = 0;
         return columnOffset;
      }

      /// <summary>Check to see if the input is a valid log line: does it start with the first separator that was specified.</summary>
      /// <param name="line"></param>
      /// <returns></returns>
      public override bool IsValidLine(string line)
      {
         // True when there are no columns or the first column has no leading separator. Otherwise
         // true only if the line starts with that separator.
         bool isMultilineMessage = true;
         if (_columns.Count > 0)
         {
            if (!string.IsNullOrEmpty(_columns[0].PatternSeparatorLeading)) //see if first separator exists only if there are columns specified
            {
               if (!line.StartsWith(_columns[0].PatternSeparatorLeading))
                  isMultilineMessage = false;
            }
         }

         return isMultilineMessage;
      }
   }
}
