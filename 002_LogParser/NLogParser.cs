/*
 * Splits NLog log lines into column values by following a layout string. LogFormatString must be
 * called first. It turns the layout into an NLogColumn list and a parallel list of separators, and
 * each call appends to both lists. Parse then walks the line column by column, cutting each value
 * by fixed width or at its separator, and appends the values and separators to the caller's lists.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Bellavex.LogParser
{
    public class NLogParser
    {
        List<string> fields = new List<string>();
        List<string> fieldSeps = new List<string>();
        List<NLogColumn> nlogFlds = new List<NLogColumn>();
        public List<NLogColumn> NLogColumns { get { return this.nlogFlds; } }
        string Format { get; set; }
        bool startsWithSeparator = false;

        public void LogFormatString(string format)
        {
            char[] delimiters = { '{', '}', };
            Format = format.Trim();
            StringBuilder sb = new StringBuilder(Format);
            // For the layout "${longdate}|${level}|${message}", the tokens are "", "{longdate}|",
            // "{level}|" and "{message}", and the empty first token is skipped. Splitting
            // "{level}|" on braces gives "", "level" and "|", so the field is level and its
            // separator is |.
            string[] tokens = Format.Split('$');
            // Text before the first $ becomes a separator column.
            if (sb[0] != '$')
                startsWithSeparator = true;
            for (int i = 0; i < tokens.Length; i++)
            {
                if (tokens[i].Length > 0)
                {
                    if (startsWithSeparator && i == 0)
                    {
                        fieldSeps.Add(tokens[i]);
                        nlogFlds.Add(new NLogColumn("", tokens[i]));
                    }
                    else
                    {
                        string fld = "";
                        string sep = "";
                        string[] flds = tokens[i].Split(delimiters);
                        if (flds.Length > 1)
                            fld = flds[1];
                        if (flds.Length > 2)
                            sep = flds[2];
                        fields.Add(fld);
                        fieldSeps.Add(sep);
                        nlogFlds.Add(new NLogColumn(fld, sep));
                    }
                }
            }
        }

        public void Parse(string line, ref List<string> value, ref List<string> valueSeps)
        {
            string tline = line;
            for (int i = 0; i < nlogFlds.Count; i++)
            {
                if (i == 0 && nlogFlds[i].ColumnType == NLogColumn.ColType.separator)
                {
                    valueSeps.Add(nlogFlds[i].Separator);
                    tline = tline.Substring(nlogFlds[i].Separator.Length);
                }
                else
                {
                    int nidx = 0;
                    string val = "";
                    // With that layout, the longdate column takes 24 characters and skips 25,
                    // which includes the |. The level column ends at the next |. The last column
                    // takes the rest of the line, whatever its separator.
                    if (nlogFlds[i].Width == -1)
                        nidx = tline.IndexOf(nlogFlds[i].Separator);
                    else
                        nidx = nlogFlds[i].Width;
                    // A missing separator, or a fixed width longer than the remaining text, takes
                    // all of the text that remains.
                    if (nidx == -1 || nidx > tline.Length)
                        nidx = tline.Length;
                    if (i == nlogFlds.Count - 1)
                        val = tline;
                    else
                        val = tline.Substring(0, nidx);
                    value.Add(val);
                    valueSeps.Add(nlogFlds[i].Separator);
                    // fieldSeps[i] lines up with nlogFlds[i] because both lists are appended
                    // together.
                    tline = tline.Substring(Math.Min(nidx + fieldSeps[i].Length, tline.Length));
                }
            }
        }
    }
}
