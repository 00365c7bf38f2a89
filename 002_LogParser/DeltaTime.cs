/*
 * Turns the time between two parsed log lines into a display string. The public method first
 * checks that both lines exist and that the parser defines a date-time or time column. It then
 * takes the difference in ticks and formats it as a TimeSpan. The format string is built to omit
 * leading units that are zero, so short gaps print compactly.
 */
using System;
using System.Diagnostics;

namespace Bellavex.LogParser
{
    public class DeltaTime
    {

        /// <summary>
        /// Returns an empty string when either line is null or neither time column index is set;
        /// otherwise the result is whatever DeltaToString produces.
        /// </summary>
        public static string CalculateTimeDelta(ILines logLines, ILine lineCurrent, ILine linePrevious, IParserDefinition parserDef)
        {
            if (lineCurrent != null && linePrevious != null)
            {
                // An index of -1 means the column is absent, so a parser with only a time column
                // still produces deltas.
                if (parserDef.DateTimeColumnIndex != -1 || parserDef.TimeColumnIndex != -1)
                {
                    return DeltaToString(CalculateTimeDelta(lineCurrent.LineDateTime(logLines), linePrevious.LineDateTime(logLines)), parserDef.MillisecondPrecision);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Yields 0 when either time is missing or both times are identical, and DeltaToString maps
        /// 0 to an empty string, so those cases look the same to the caller.
        /// </summary>
        private static long CalculateTimeDelta(DateTime? currentLineTime, DateTime? previousLineTime)
        {
            long deltaTime = 0;

            if (currentLineTime.HasValue && previousLineTime.HasValue)
            {
                if (currentLineTime.Value.Ticks != previousLineTime.Value.Ticks)
                {
                    deltaTime = (currentLineTime.Value - previousLineTime.Value).Ticks;
                }
            }
            return deltaTime;
        }

        private static string DeltaToString(long delta, int millisecondPrecision)
        {
            // A zero delta returns early so that identical timestamps show no delta at all instead
            // of something like ".000".
            if (delta == 0)
            {
                return "";
            }

            //////////////////////////////////////////
            // { optional \- } { optional d \. } hh \: mm \: ss \.fffff

            string neg = "";
            string dd = "";
            string hh = "";
            string mm = "";
            string ss = "";
            string fffff = "";

            //////////////////////////////////////////



            //////////////////////////////////////////
            // Dynamic

            // Standard deltaTime format \o/
            var timeSpan = new System.TimeSpan(delta);

            // A negative delta is flipped to positive for formatting, and a literal minus is
            // prefixed, because TimeSpan custom formats do not print a sign themselves.
            if (timeSpan.TotalMilliseconds < 0)
            {
                neg = "\\-";
                timeSpan = timeSpan.Negate();
            }
            // Each unit is included only when the span reaches it. For 1 day 2 hours the format
            // becomes d\.hh\:mm\:ss plus fractions. For 90.5 seconds at precision 3 it is
            // mm\:ss\.fff, giving "01:30.500".
            if (timeSpan.Days >= 1)
            {
                dd = "d\\.";
            }
            if (timeSpan.TotalHours >= 1)
            {
                hh = "hh";
            }
            if (timeSpan.TotalMinutes >= 1)
            {
                // The separator colon is added only when a larger unit precedes it, so a span
                // under an hour starts directly with the minutes.
                mm = (timeSpan.TotalHours >= 1) ? "\\:mm" : "mm";
            }
            if (timeSpan.TotalSeconds >= 1)
            {
                ss = (timeSpan.TotalMinutes >= 1) ? "\\:ss" : "ss";
            }

            // The fraction width is capped at 7, which is the finest fraction TimeSpan formats can
            // show. Precision 0 leaves only a literal dot, so 0.25 seconds prints as ".".
            fffff = @"\." + new String('f', millisecondPrecision < 7 ? millisecondPrecision : 7);
            //////////////////////////////////////////


            var deltaString = string.Format(@"{0}{1}{2}{3}{4}{5}", neg, dd, hh, mm, ss, fffff);
            // Writes the formatted delta to the System.Diagnostics trace listeners before
            // returning the same text.
            Trace.WriteLine(timeSpan.ToString(deltaString));
            return timeSpan.ToString(deltaString);
        }

        private static string MillisecondsAsString(TimeSpan timeSpan, int millisecondPrecision)
        {
            string str = timeSpan.ToString();
            int strIndex = str.LastIndexOf(".");
            if (millisecondPrecision > str.Substring(strIndex + 1).Length) // if requested precision is greater than the string, jst return the entire string we have
            {
                return str.Substring(strIndex + 1);
            }
            else
            {
                return str.Substring(strIndex + 1, millisecondPrecision);
            }
        }
    }
}
