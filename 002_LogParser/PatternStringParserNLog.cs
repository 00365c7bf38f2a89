/*
 * Turns an NLog-style layout string into an ordered list of column descriptors. A single pass over
 * the characters separates ${name} headers from the literal text around them: text before the
 * first header goes to a leading separator, and text after a header goes to the trailing separator
 * of the descriptor being built. Date headers then get format strings and minimum lengths, other
 * headers lose any ":option" suffix, and descriptors from ${newline} onward are removed.
 * ParseFormatString resets all instance state first, so one instance must not parse two strings at
 * once.
 */
using System.Collections.Generic;

namespace Bellavex.LogParser
{
  public class PatternStringParserNLog
  {
    #region Fields
    /// <summary>
    /// Fixed formats for the longdate and date headers; their lengths, 24 and 19, become the
    /// columns' minimum lengths.
    /// </summary>
    const string NLogLongDateFormat = "yyyy-MM-dd HH:mm:ss.ffff";
    const string NLogDateFormat = "MM/dd/yyyy HH:mm:ss";
    /// <summary>
    /// Stays -1 when the layout has no newline header.
    /// </summary>
    private int _newLineIndex = -1;
    bool _processingName = false;
    bool _foundFirstColumn = false;
    /// <summary>
    /// A '$' that has been seen but not yet classified as the start of a header or as literal text.
    /// </summary>
    bool _prevCharWasADollar = false;
    List<PatternStringColumnInfo> _colInfoList;
    PatternStringColumnInfo _colInfo;
    #endregion

    #region Public methods
    public List<PatternStringColumnInfo> ParseFormatString(string format)
    {
      Initialize();
      ProcessFormatString(format);
      AdjustColumnInfo();
      AdjustForNewlineInFormatString();
      return _colInfoList;
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Reset the member variables before parsing the format string.
    /// </summary>
    void Initialize()
    {
      _processingName = false;
      _foundFirstColumn = false;
      _prevCharWasADollar = false;
      _newLineIndex = -1;
      _colInfoList = new List<PatternStringColumnInfo>();
      _colInfo = new PatternStringColumnInfo();
    }
    /// <summary>
    /// Parses the format string and creates a list of column information 
    /// </summary>
    void ProcessFormatString(string format)
    {
      // A '$' followed by '{' opens a header that runs up to the next '}'; "$$" keeps the first
      // '$' as literal text, and "$x" keeps both characters as literal text.
      for (var i = 0; i < format.Length; ++i)
      {
        var thisChar = format[i];
        if (_processingName)
          ProcessName(thisChar);
        else if (thisChar == '$')
          ProcessDollarSign();
        else if (thisChar == '{' && _prevCharWasADollar)
          ProcessOpenCurlyBrace();
        else
          ProcessNonColumnHeader(thisChar);
      }

      // The descriptor still being built when the string ends is added only if it holds something.
      if (_colInfo.HasValue)
        _colInfoList.Add(_colInfo);
    }
    /// <summary>
    /// Processes the characters within the curly braces.
    /// </summary>
    void ProcessName(char nextChar)
    {
      if (nextChar == '}')
        _processingName = false;
      else
        _colInfo.AddHeaderChar(nextChar);
    }
    /// <summary>
    /// Processes characters that are a dollar sign.
    /// </summary>
    void ProcessDollarSign()
    {
      if (_prevCharWasADollar)
      {
        if (_foundFirstColumn)
          _colInfo.TrailingSeparator += "$";
        else
          _colInfo.LeadingSeparator += "$";
      }
      _prevCharWasADollar = true;
    }
    /// <summary>
    /// Processes an open curly brace and adds the previous information to the list.
    /// </summary>
    void ProcessOpenCurlyBrace()
    {
      _prevCharWasADollar = false;
      _foundFirstColumn = true;
      _processingName = true;
      // The previous descriptor, carrying its header and trailing separator, is stored before a
      // fresh one receives the new header.
      if (_colInfo.HasValue)
      {
        _colInfoList.Add(_colInfo);
        _colInfo = new PatternStringColumnInfo();
      }
    }
    /// <summary>
    /// Processes non-column header characters
    /// </summary>
    void ProcessNonColumnHeader(char nextChar)
    {
      if (_foundFirstColumn)
      {
        if (_prevCharWasADollar)
        {
          _colInfo.TrailingSeparator += "$";
        }
        _colInfo.TrailingSeparator += nextChar.ToString();
      }
      else
      {
        if (_prevCharWasADollar)
        {
          _colInfo.LeadingSeparator += "$";
        }
        _colInfo.LeadingSeparator += nextChar.ToString();
      }
      _prevCharWasADollar = false;
    }

    /// <summary>
    /// Formatting and settings for the NLog parser don't match up the way they do with
    /// the log4net format, so the parser needs some adjustments to column header stings.
    /// </summary>
    void AdjustColumnInfo()
    {
      for (var i = 0; i < _colInfoList.Count; ++i)
      {
        if (_colInfoList[i].Header == "longdate")
        {
          _colInfoList[i].FormatString = NLogLongDateFormat;
          _colInfoList[i].MinLength = _colInfoList[i].FormatString.Length;
        }
        else if (_colInfoList[i].Header == "date")
        {
          _colInfoList[i].FormatString = NLogDateFormat;
          _colInfoList[i].MinLength = _colInfoList[i].FormatString.Length;
        }
        else if (_colInfoList[i].Header.IndexOf("date:format=") != -1)
        {
          var formatEnd = _colInfoList[i].Header.Substring("date:format=".Length);
          _colInfoList[i].FormatString = formatEnd.Replace("\\:", ":");

          _colInfoList[i].MinLength = _colInfoList[i].FormatString.Length;
        }
        else if (_colInfoList[i].Header == "newline")
        {
          // The loop stops here, so headers after the newline keep their suffixes; they are
          // removed later anyway.
          _newLineIndex = i;
          break;
        }
        else
        {
          // Strips NLog options, so "level:uppercase=true" becomes header "level".
          var index = _colInfoList[i].Header.IndexOf(":");
          if (index != -1)
            _colInfoList[i].Header = _colInfoList[i].Header.Substring(0, index);
        }
      }
    }

    void AdjustForNewlineInFormatString()
    {
      // A newline header in position 0 leaves the list unchanged.
      if ((_newLineIndex != -1) && (_newLineIndex > 0))
      {
        // The text after ${newline} joins the preceding descriptor's trailing separator; if level
        // ends in "|" and newline carries "x", level ends in "|x", and newline and everything
        // after it are removed.
        _colInfoList[_newLineIndex - 1].TrailingSeparator += _colInfoList[_newLineIndex].TrailingSeparator;
        _colInfoList.RemoveRange(_newLineIndex, _colInfoList.Count - _newLineIndex);
        char[] charsToTrim = { ' ', '\t' };
        _colInfoList[_colInfoList.Count - 1].TrailingSeparator =
            _colInfoList[_colInfoList.Count - 1].TrailingSeparator.TrimEnd(charsToTrim);
      }
    }

    #endregion

  }
}
