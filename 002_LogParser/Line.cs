/*
 * Holds one raw log line and splits it into column spans only when a column value, date or search
 * first needs them, using the parser definition reached through the ILines argument. ProcessLine
 * fills a flat offset array and a cached timestamp under a lock, then marks the line processed so
 * later calls reuse them until ResetLineColumnData clears the offsets. Lines that fail validation
 * or parsing are flagged invalid, get their whole text as the message column, and may take their
 * timestamp from the line collection's RowDateTime. ColumnValue cuts trimmed substrings from the
 * spans, and Find searches the columns in order.
 */
using System;
using System.Text.RegularExpressions;
using NLog;

namespace Bellavex.LogParser
{
  public class Line : ILine
  {
    #region Fields

    private static Logger _logger = LogManager.GetCurrentClassLogger();
    private readonly object _lockObject = new object();
    /// <summary>
    /// Two entries per column, a start index and a length within FullLine, so column 2 uses entries
    /// 4 and 5; null until the line is processed, and again after a reset or Dispose.
    /// </summary>
    private int[] _columnOffsets;

    private bool _disposed;
    private DateTime? _dateTime;
    private bool _processed;
    /// <summary>
    /// Once the tracker counts this many invalid lines, later invalid lines stop asking RowDateTime
    /// for a timestamp; every successfully parsed line clears the tracker, so the limit applies to
    /// a consecutive run.
    /// </summary>
    private const long MAX_INVALID_LINES_BEFORE_STOPPING_RECURSION = 1000;

    #endregion

    #region Properties

    public int LineNumber { get; private set; }

    public string FullLine { get; private set; }

    public bool InvalidLine { get; private set; }

    #endregion

    #region c'tor

    public Line(string line, int lineNumber)
    {
      FullLine = line;
      LineNumber = lineNumber;
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Drops the text and offsets the first time only; the disposing flag is not consulted.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (!_disposed)
      {
        _columnOffsets = null;
        FullLine = null;
        _disposed = true;
      }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Only a line that already has offsets is reset; clearing _processed makes the next
    /// ColumnValue, Find or LineDateTime parse again, while the cached _dateTime is kept.
    /// </summary>
    public void ResetLineColumnData()
    {
      if (_columnOffsets != null)
      {
        lock (_lockObject)
        {
          _columnOffsets = null;
          _processed = false;
        }
      }
    }

    public void ProcessLine(ILines logLines)
    {
      // The check before the lock keeps the common already-parsed path lock-free; the repeated
      // check inside stops two threads from both parsing.
      if (_processed)
        return;
      lock (_lockObject)
      {
        if (_processed)
          return;

        // At least one column, so a definition with no columns still gets one start/length pair.
        var numOfCols = logLines.ParserDef.Columns.Columns.Count > 0 ? logLines.ParserDef.Columns.Columns.Count : 1;
        _columnOffsets = new int[2 * numOfCols];
        try
        {
          var processedLine = false;

          var isValidColumnValue = false;
          if (logLines.ParserDef.Columns.IsValidLine(FullLine))
          {
            processedLine = logLines.ParserDef.Columns.LineColumnValues(logLines.ParserDef, FullLine, ref _columnOffsets,
                                                ref _dateTime, false, out isValidColumnValue);
          }

          // A successful parse clears the tracker so that only consecutive invalid lines are
          // counted.
          if (!processedLine)
            ProcessInvalidLine(logLines);
          else
            logLines.InvalidLineTracker.Clear();
        }
        catch
        {
          ProcessInvalidLine(logLines);
        }
        finally
        {
          // Set in finally so even a parse that throws is not retried on every access.
          _processed = true;
        }
      }
    }

    private void ProcessInvalidLine(ILines logLines)
    {
      InvalidLine = true;

      // A fallback timestamp is looked up only when the definition has a date-time or a time
      // column.
      if (logLines.ParserDef.DateTimeColumnIndex != -1 || logLines.ParserDef.TimeColumnIndex != -1)
      {
        if (logLines.InvalidLineTracker.InvalidLineCount < MAX_INVALID_LINES_BEFORE_STOPPING_RECURSION)
        {
          logLines.InvalidLineTracker.Increment();
          _dateTime = logLines.RowDateTime(LineNumber - 1, true);
        }
      }

      var numOfCols = logLines.ParserDef.Columns.Columns.Count > 0 ? logLines.ParserDef.Columns.Columns.Count : 1;
      // Builds fresh offsets, discarding any spans a failed parse left behind; with 3 columns,
      // message index 2 and text "abc", the result is {0,0, 0,0, 0,3}.
      _columnOffsets = new int[2 * numOfCols];
      for (var i = 0; i < numOfCols; ++i)
      {
        if (i == logLines.ParserDef.MessageColumnIndex)
        {
          _columnOffsets[i * 2] = 0;
          _columnOffsets[i * 2 + 1] = FullLine.Length;
        }
        else
        {
          _columnOffsets[i * 2] = 0;
          _columnOffsets[i * 2 + 1] = 0;
        }
      }
    }

    public string ColumnValue(ILines logLines, int column, int maxInvalidLines = -1, bool showWhitespace = false)
    {
      try
      {
        if (!_processed)
          ProcessLine(logLines);
        var numOfCols = logLines.ParserDef.Columns.Columns.Count > 0 ? logLines.ParserDef.Columns.Columns.Count : 1;
        // An out-of-range column, or offsets that are still missing, yields an empty string
        // instead of an exception.
        if (_columnOffsets == null || column >= numOfCols)
        {
          return string.Empty;
        }

        var s = string.Empty;
        if (_columnOffsets[column * 2] < FullLine.Length)
        {
          var remaining = FullLine.Length - _columnOffsets[column * 2];
          // The span is clamped to the text: for a 10-character line and span (6, 8), remaining is
          // 4, so Substring(6, 4) is taken; spans starting at or past the end give an empty value.
          var length = _columnOffsets[column * 2 + 1] >= remaining ? remaining : _columnOffsets[column * 2 + 1];
          s = FullLine.Substring(_columnOffsets[column * 2], length);
          // A single-column layout keeps surrounding whitespace; with several columns the value is
          // trimmed unless the caller asks to see it.
          if (!showWhitespace && (numOfCols > 1))
            s = s.Trim();
        }
        logLines.ParserDef.Columns.RemoveQuotesIfNeeded(ref s);
        return s;
      }
      catch (Exception ex)
      {
        _logger.Error($"ColumnValue exception: {ex.Message}");
      }

      return string.Empty;
    }

    public string FilteredMultiLines(ILines logLines, int maxInvalidLines)
    {
      return string.Empty;
    }

    /// <summary>
    /// Returns at the first column that matches; in regular-expression mode value is the pattern,
    /// otherwise StringHelper.Find does the comparison.
    /// </summary>
    public bool Find(ILines logLines, string value, bool wholeWord, bool ignoreCase, bool regularExpression)
    {
      ProcessLine(logLines);
      var found = false;
      var numOfCols = logLines.ParserDef.Columns.Columns.Count > 0 ? logLines.ParserDef.Columns.Columns.Count : 1;
      for (var column = 0; column < numOfCols; ++column)
      {
        if (found = regularExpression
              ? Regex.IsMatch(ColumnValue(logLines, column, -1), value, ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None)
              : StringHelper.Find(ColumnValue(logLines, column, -1), value, ignoreCase, wholeWord))
          break;
      }
      return found;
    }

    /// <summary>
    /// Null when parsing set no date and no fallback timestamp was taken.
    /// </summary>
    public DateTime? LineDateTime(ILines lines)
    {
      if (!_processed)
        ProcessLine(lines);
      return _dateTime;
    }
    #endregion      
  }
}
