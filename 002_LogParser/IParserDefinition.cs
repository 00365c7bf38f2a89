/*
 * Describes how one log format is parsed: its name and files, culture, pattern string, parser type
 * and column layout, with indexes of the date, time, combined date-time, severity and message
 * columns and a millisecond precision.
 */
using System.Globalization;
using System.Windows;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Bellavex.LogParser
{
    public interface IParserDefinition
    {
        CultureInfo ConfigCultureInfo { get; }
        string CultureName { get; }
        string ParserFiles { get; }
        string ParserName { get; }
        int DateTimeColumnIndex { get; }
        int DateColumnIndex { get; }
        int MillisecondPrecision { get; }
        /// <summary>
        /// The three format strings and the pattern are the only settable members, so callers can
        /// change them after the definition exists.
        /// </summary>
        string DateFormat { get; set; }
        string DateTimeFormat { get; set; }
        string PatternString { get; set; } 
        int SeverityColumn { get; }
        bool StepByStepWizard { get; }         
        int TimeColumnIndex { get; }
        string TimeFormat { get; set; }
        ParserDefinition.ParserTypes ParserType { get; }
        int MessageColumnIndex { get; }
        ParserColumns Columns { get; }
    }
}
