/*
 * Describes one column of an NLog layout: its layout renderer name, the literal text that follows
 * it, and whether it is a leading separator, a date-time or a generic field.
 */
using System.Text;

namespace Bellavex.LogParser
{
    public class NLogColumn
    {
        /// <summary>
        /// These sample strings are used only for their lengths, which give the date columns fixed
        /// widths of 24, 10 and 19 characters.
        /// </summary>
        static readonly string nlogLongDate = "2011-11-09 19:15:19.7670";
        static readonly string nlogShortDate = "2011-11-09";
        static readonly string nlogDate = "11/09/2011 22:42:39"; // not sure about the format. Used in the following line: nlog.dll!NLog.LayoutRenderers.DateLayoutRenderer.Append(System.Text.StringBuilder builder, NLog.LogEventInfo logEvent) Line 112 + 0x73 bytes	C#
        public enum ColType { separator=0, datetime=1, generic=2 };
        public string ColumnTypeName { get; set; }
        public string Separator { get; set; }
        public int Width { get; set; }
        public ColType ColumnType { get; set; }

        public NLogColumn(string colName, string colSeparator)
        {
            // A width of -1 marks a variable-width column that the parser ends at its separator.
            Width = -1;
            Separator = colSeparator;
            // An empty name marks a leading literal rather than a field.
            if (colName == "")
                ColumnType = ColType.separator;
            else if (colName == "longdate")
            {
                ColumnType = ColType.datetime;
                Width = nlogLongDate.Length;
            }
            else if (colName == "shortdate")
            {
                ColumnType = ColType.datetime;
                Width = nlogShortDate.Length;
            }
            else if (colName == "date")
            {
                ColumnType = ColType.datetime;
                Width = nlogDate.Length;
            }
            else
                ColumnType = ColType.generic;
            ColumnTypeName = colName;
        }

    }
}
