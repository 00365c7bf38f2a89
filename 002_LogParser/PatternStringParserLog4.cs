/*
 * Turns a Log4-style layout pattern into a list of PatternStringColumnInfo, one per conversion, by
 * walking the string one character at a time. The private flags record whether the walk is between
 * conversions, inside a conversion name or inside braces, and each '%' closes the current column.
 * After the walk, date columns without a format get a default one, and everything from the first
 * newline conversion on is dropped. For "%d [%t] %m%n" the result is three columns: d with
 * trailing separator " [", t with "] ", and m.
 */
using System.Collections.Generic;

namespace Bellavex.LogParser
{
    public class PatternStringParserLog4
    {
        /// <summary>
        /// Used when a date conversion has no braced format. Its 23 characters also become that
        /// column's MinLength.
        /// </summary>
        private const string Log4JNetDefaultDateFormat = "yyyy-MM-dd HH:mm:ss,fff";

        private int _newLineIndex = -1;
        private bool _processingName;
        private bool _foundFirstColumn;
        private bool _insideCurlyBrace;
        private bool _foundAlphaChar;
        private List<PatternStringColumnInfo> _colInfoList;
        private PatternStringColumnInfo _colInfo;

        public List<PatternStringColumnInfo> ParseFormatString(string format)
        {
            // Initialize resets all state, so one instance can parse several patterns in turn.
            Initialize();
            ProcessFormatString(format);
            AdjustColumnInfo();
            AdjustForNewlineInFormatString();
            return _colInfoList;
        }

        private void Initialize()
        {
            _colInfoList = new List<PatternStringColumnInfo>();
            _colInfo = new PatternStringColumnInfo();
            _processingName = false;
            _insideCurlyBrace = false;
            _foundFirstColumn = false;
            _foundAlphaChar = false;
            _newLineIndex = -1;
        }

        private void ProcessingName(char nextChar)
        {
            // Everything up to '}' becomes the braced option, for example HH:mm:ss from
            // "%d{HH:mm:ss}". The closing brace also ends the name, so later characters become
            // separators.
            if (nextChar == '}')
            {
                _processingName = false;
                _insideCurlyBrace = false;
                _foundAlphaChar = false;
            }
            else
            {
                _colInfo.FormatString += nextChar;
            }
        }

        private void ProcessColumnHeaderPrefixCharacter()
        {
            _foundFirstColumn = true;
            // Text before the first '%' stays in this object as LeadingSeparator and so belongs to
            // the first column, because HasValue ignores it.
            if (_colInfo.HasValue)
            {
                _colInfoList.Add(_colInfo);
                _colInfo = new PatternStringColumnInfo();
            }
            _processingName = true;
            _insideCurlyBrace = false;
            _foundAlphaChar = false;
        }

        private void ProcessSeparatorCharacter(char nextChar)
        {
            if (_foundFirstColumn)
            {
                _colInfo.TrailingSeparator += nextChar;
            }
            else
            {
                _colInfo.LeadingSeparator += nextChar;
            }
        }

        private void ProcessColumnHeaderCharacter(char nextChar)
        {
            if (nextChar == '{')
            {
                _insideCurlyBrace = true;
            }
            else if ((nextChar >= 'a' && nextChar <= 'z') 
                || (nextChar >= 'A' && nextChar <= 'Z') 
                || (nextChar =='_'))
            {
                _colInfo.AddHeaderChar(nextChar);
                _foundAlphaChar = true;
            }
            else if (nextChar == '-')
            {
                _colInfo.PadRight = true;
            }
            else if (nextChar == '.')
            {
                _colInfo.Truncate = true;
            }
            else if (nextChar >= '0' && nextChar <= '9')
            {
                // Digits after a letter are part of the name; before any letter they are a width.
                if (_foundAlphaChar)
                {
                    _colInfo.AddHeaderChar(nextChar);
                }
                else
                {
                    _colInfo.AddNumberChar(nextChar);
                }
            }
            else
            {
                // Any other character ends the name and starts the trailing separator, for example
                // the space after %d.
                _colInfo.TrailingSeparator += nextChar;
                _processingName = false;
                _insideCurlyBrace = false;
                _foundAlphaChar = false;
            }
        }

        private void ProcessFormatString(string format)
        {
            for (int i = 0; i < format.Length; i++)
            {
                char nextChar = format[i];

                if (_insideCurlyBrace)
                {
                    ProcessingName(nextChar);
                }
                else if (nextChar == '%')
                {
                    ProcessColumnHeaderPrefixCharacter();
                }
                else if (_processingName == false)
                {
                    ProcessSeparatorCharacter(nextChar);
                }
                else
                {
                    ProcessColumnHeaderCharacter(nextChar);
                }
            }
            // The last column has no following '%' to close it, so it is added here.
            if (_colInfo.HasValue)
            {
                _colInfoList.Add(_colInfo);
            }
        }

        private void AdjustColumnInfo()
        {
            for (int i = 0; i < _colInfoList.Count; i++)
            {
                // if using a min/max for the date/time then switch to min
                if ((_colInfoList[i].MinLength > _colInfoList[i].MaxLength) && (_colInfoList[i].MaxLength != -1))
                {
                    // With both widths set and min above max, min is lowered: "%20.10m" gives
                    // MinLength 20 and MaxLength 10, which becomes 10 and 10.
                    _colInfoList[i].MinLength = _colInfoList[i].MaxLength;
                }

                // process for special header types
                if (_colInfoList[i].Header == "date" || _colInfoList[i].Header == "d" || _colInfoList[i].Header == "utcdate")
                {
                    if (_colInfoList[i].FormatString.Length == 0)
                    {
                        _colInfoList[i].FormatString = Log4JNetDefaultDateFormat;
                        _colInfoList[i].MinLength = _colInfoList[i].FormatString.Length;
                    }
                }
                else if (_colInfoList[i].Header == "newline" || _colInfoList[i].Header == "n")
                {
                    // Stops at the first newline conversion. The columns after it are removed
                    // next, so they need no adjusting.
                    _newLineIndex = i;
                    break;
                }
            }
        }

        private void AdjustForNewlineInFormatString()
        {
            // A newline in the first column, index 0, leaves the list untouched. In the
            // four-column example, index 3 is found, one column is removed, and trailing spaces
            // and tabs are trimmed from the new last column.
            if (_newLineIndex != -1 && _newLineIndex > 0)
            {
                _colInfoList.RemoveRange(_newLineIndex, _colInfoList.Count - _newLineIndex);
                char[] trimChars = new char[] { ' ', '\t' };
                _colInfoList[_colInfoList.Count - 1].TrailingSeparator = _colInfoList[_colInfoList.Count - 1].TrailingSeparator.TrimEnd(trimChars);
            }
        }
    }
}
