/*
 * Tests of the parsing library without the UI: separator and pattern parsers, filters with
 * undo/redo, and lines that arrive while a filter runs. They also cover text and date search,
 * bookmarks, time deltas, and a write and re-read of the settings. Files come from TestFiles.Write
 * and are loaded with a given parser definition, and Cell reads one parsed value. The settings
 * test writes AppConfig to its file, then writes it again with its parsers, open files and line
 * number setting put back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Bellavex.LogParser;
using Xunit;

namespace TelsaRio.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// Rows are counted in the filtered view: after a filter, row 0 is the first line it keeps.
        /// </summary>
        static string Cell(LogFile f, int row, int col) => f.LogLines.RowColumnValue(row, col, -1);

        [Fact]
        public void SeparatorParserReadsColumnsDatesAndSeverity()
        {
            var sample = "2024-01-02 10:00:00.0000;INFO;\"hello; world\"";
            var path = TestFiles.Write(sample, "2024-01-02 10:00:02.0000;ERROR;boom");
            var def = new ParserDefinition { ParserName = "sep" };
            var columns = (ParserColumnsSeparator)def.Columns;
            // The sample line gives the separator parser its columns. Split on ";", it yields
            // three: the date, the level and the quoted text, whose inner ";" stays inside the
            // quotes.
            columns.Input = sample;
            columns.SetSeparators(";", "", "", true);
            columns.Columns[0].ColumnType = ParserColumn.ColumnTypes.DateTime;
            columns.Columns[1].ColumnType = ParserColumn.ColumnTypes.Severity;
            // SetColumnInfo runs after the column types are set, and SeverityColumn then reads 1.
            def.SetColumnInfo();

            using (var f = TestFiles.Load(path, def))
            {
                Assert.Equal(2, f.LogLines.RowCountFiltered);
                Assert.Equal(1, f.LogLines.ParserDef.SeverityColumn);
                // The quotes are dropped from the value, while the separator inside them stays.
                Assert.Equal("hello; world", Cell(f, 0, 2));
                Assert.Equal("ERROR", Cell(f, 1, 1));
                Assert.Equal(new DateTime(2024, 1, 2, 10, 0, 2), f.LogLines.RowDateTime(1));
                // the grid's severity icon comes from the library's resources
                Assert.NotNull(AppConfig.Instance.AppPreferencesConfig.SeverityFilters.GetSeverityFilter(Cell(f, 1, 1)).GetFilterBitmap());
                // a parser change resets the parsed lines: they are parsed again
                f.LogLines.ResetLineColumnData();
                Assert.Equal("ERROR", Cell(f, 1, 1));
            }

            // a quoted date that holds the separator, and an empty quoted value
            sample = "\"2024-01-02 10:00:00.0000\" \"\" done";
            def = new ParserDefinition { ParserName = "spaces" };
            columns = (ParserColumnsSeparator)def.Columns;
            columns.Input = sample;
            columns.SetSeparators(" ", "", "", true);
            columns.Columns[0].ColumnType = ParserColumn.ColumnTypes.DateTime;
            def.SetColumnInfo();
            using (var f = TestFiles.Load(TestFiles.Write(sample), def))
            {
                Assert.Equal(new DateTime(2024, 1, 2, 10, 0, 0), f.LogLines.RowDateTime(0));
                Assert.Equal(string.Empty, Cell(f, 0, 1));
                Assert.Equal("done", Cell(f, 0, 2));
            }
        }

        [Fact]
        public void PatternParsersReadNLogAndLog4jLinesWithContinuations()
        {
            using (var f = TestFiles.Load(TestFiles.Write(TestFiles.NLogLines), TestFiles.NLogParser()))
            {
                var def = f.LogLines.ParserDef;
                // The display names are those of the pattern's items, in order.
                Assert.Equal(new[] { "longdate", "level", "logger", "message" }, def.Columns.GetDisplayColumns().Select(c => c.DisplayName));
                Assert.Equal(5, f.LogLines.RowCountFiltered);
                Assert.Equal("WARN", Cell(f, 1, def.SeverityColumn));
                Assert.Equal("App.Disk", Cell(f, 1, 2));
                Assert.Equal(new DateTime(2024, 1, 2, 10, 0, 1, 500), f.LogLines.RowDateTime(1));
                // The continuation line is a row of its own, row 3, with its text in the message
                // column.
                Assert.Contains("continuation", Cell(f, 3, def.MessageColumnIndex));
            }

            var log4j = new ParserDefinition { ParserName = "log4j" };
            // %t in brackets is the thread column, column 1. %-5p left-aligns the level in five
            // characters, so shorter levels carry trailing spaces, hence the Trim on the severity
            // value.
            log4j.SetParser(ParserDefinition.ParserTypes.Log4JLog4Net, "%d [%t] %-5p %c - %m%n");
            var path = TestFiles.Write("2024-01-02 10:00:00,123 [main] INFO  App.Main - hello there",
                                       "java.lang.Exception: trace", "2024-01-02 10:00:05,000 [worker] ERROR App.Db - failed");
            using (var f = TestFiles.Load(path, log4j))
            {
                var def = f.LogLines.ParserDef;
                Assert.Equal(3, f.LogLines.RowCountFiltered);
                Assert.Equal("worker", Cell(f, 2, 1));
                Assert.Equal("ERROR", Cell(f, 2, def.SeverityColumn).Trim());
                Assert.Equal("hello there", Cell(f, 0, def.MessageColumnIndex));
                // ",123" after the seconds gives 123 milliseconds.
                Assert.Equal(new DateTime(2024, 1, 2, 10, 0, 0, 123), f.LogLines.RowDateTime(0));
                Assert.Contains("java.lang.Exception", Cell(f, 1, def.MessageColumnIndex));
            }

            // the NLog format parser keeps the rest of a line that lacks a column's separator
            var nlog = new NLogParser();
            nlog.LogFormatString("${level}|${message}");
            var values = new List<string>();
            var separators = new List<string>();
            // values and separators are filled through ref. With no "|" in the line, the whole
            // text goes to the level and the message is empty.
            nlog.Parse("no separator", ref values, ref separators);
            Assert.Equal(new[] { "no separator", "" }, values);
        }

        [Fact]
        public void FiltersByStringDateAndSeverityWithUndoRedo()
        {
            using (var f = TestFiles.Load(TestFiles.Write(TestFiles.NLogLines), TestFiles.NLogParser()))
            {
                var sev = f.LogLines.ParserDef.SeverityColumn;
                var set = new FilterSet();
                // This filter keeps two lines, "starting alpha" and "done alpha", although both
                // are lower case.
                set.Add(new FilterString(-1, "ALPHA", Filter.CompareTypes.Contains, Filter.AndOrTypes.And, true));
                TestFiles.Apply(f, () => f.Filters.ApplyFilter(set));
                Assert.Equal(2, f.LogLines.RowCountFiltered);

                // The date filter is added to a copy of the applied set. Of the two ALPHA lines,
                // only "done alpha" passes both filters.
                set = (FilterSet)f.Filters.CopyFilters();
                set.Add(new FilterDate(new DateTime(2024, 1, 2, 10, 1, 0), true));
                TestFiles.Apply(f, () => f.Filters.ApplyFilter(set));
                Assert.Equal(1, f.LogLines.RowCountFiltered);
                Assert.Equal("done alpha", Cell(f, 0, 3));
                Assert.Equal(new DateTime(2024, 1, 2, 10, 0, 3), f.LogLines.RowDateTime(2, true));

                // the severity buttons hide a level with a NotContains filter on the severity column
                var severity = new FilterSet();
                // This set replaces the earlier ones: three lines are not INFO, and none of them
                // shows INFO in the severity column.
                severity.Add(new FilterString(sev, "INFO", Filter.CompareTypes.NotContains, Filter.AndOrTypes.And, false));
                TestFiles.Apply(f, () => f.Filters.ApplyFilter(severity));
                Assert.Equal(3, f.LogLines.RowCountFiltered);
                Assert.DoesNotContain(Enumerable.Range(0, 3), r => Cell(f, r, sev) == "INFO");

                // Three ApplyFilter calls leave three undo steps. Undoing one returns to the
                // ALPHA-and-date set with one row, and the redo then leaves nothing to redo.
                Assert.Equal(3, f.Filters.UndoFilterCount);
                TestFiles.Apply(f, () => f.Filters.UndoFilter());
                Assert.Equal(1, f.LogLines.RowCountFiltered);
                TestFiles.Apply(f, () => f.Filters.RedoFilter());
                Assert.Equal(3, f.LogLines.RowCountFiltered);
                Assert.Equal(0, f.Filters.RedoFilterCount);
            }

            // lines that a refresh brings while a filter runs are held back, then filtered with the next refresh
            var path = TestFiles.Write(Enumerable.Range(0, 20000).Select(i => TestFiles.NLogLines[0] + (i % 2 == 0 ? " keep" : "")).ToArray());
            using (var f = TestFiles.Load(path, TestFiles.NLogParser()))
            {
                var keep = new FilterSet();
                keep.Add(new FilterString(3, "keep", Filter.CompareTypes.Contains, Filter.AndOrTypes.And, true));
                TestFiles.Apply(f, () =>
                {
                    f.Filters.ApplyFilter(keep);
                    // Two lines, one with " keep", are appended and refreshed while the filter
                    // runs; one more keep line is appended after it.
                    File.AppendAllLines(path, new[] { TestFiles.NLogLines[0] + " keep", TestFiles.NLogLines[0] });
                    f.Refresh();
                });
                File.AppendAllLines(path, new[] { TestFiles.NLogLines[0] + " keep" });
                // the filter thread notifies just before it ends: refresh again, as F5 or the tail timer does, until it has ended
                var watch = Stopwatch.StartNew();
                f.Refresh();
                // Polling ends once all 20003 lines are read or after ten seconds, refreshing
                // every 10 ms.
                while (f.LogLines.RowCount < 20003 && watch.ElapsedMilliseconds < 10000)
                {
                    Thread.Sleep(10);
                    f.Refresh();
                }
                Assert.Equal(20003, f.LogLines.RowCount);
                Assert.Equal(10002, f.LogLines.RowCountFiltered);
                Assert.Equal(20002, f.LogLines.GetLineNumberOfRow(10001));
            }
        }

        [Fact]
        public void FindsTextAndClosestDate()
        {
            using (var f = TestFiles.Load(TestFiles.Write(TestFiles.NLogLines), TestFiles.NLogParser()))
            {
                var search = f.LogLines.Search;
                // With the third argument true, "ALPHA" is found at row 4 in "done alpha"; with it
                // false, the same search finds nothing, so that flag lets case differ.
                Assert.Equal(4, search.Find(0, "ALPHA", true, false, true, false, false));
                Assert.Equal(0, search.Find(4, "alpha", false, false, false, false, false));
                Assert.Equal(-1, search.Find(0, "ALPHA", false, false, true, false, false));
                Assert.Equal(-1, search.Find(4, "alpha", false, false, true, false, false));
                Assert.Equal(2, search.FindClosestDateRow(new DateTime(2024, 1, 2, 10, 0, 2)));
                // With the sixth argument true the text is a regular expression: ^ and $ anchor
                // both ends, so "failed beta" at row 2 matches only as a whole. With the third
                // false, "BETA" fails on case.
                Assert.Equal(2, search.Find(0, "^fail.*BETA$", true, false, true, true, false));
                Assert.Equal(-1, search.Find(0, "^fail.*BETA$", false, false, true, true, false));
            }
        }

        [Fact]
        public void BookmarksToggleAndStepAndDeltaTime()
        {
            using (var f = TestFiles.Load(TestFiles.Write(TestFiles.NLogLines), TestFiles.NLogParser()))
            {
                var bookmarks = f.LogLines.Bookmarks;
                // Bookmarks are set by row number, here on rows 1 and 3.
                bookmarks.ToggleOnRowNumber(1);
                bookmarks.ToggleOnRowNumber(3);
                Assert.True(bookmarks.Bookmarked(3));
                Assert.Equal(3, bookmarks.Next(1));
                // Next finds no bookmark after row 3 and returns -1 rather than wrapping to row 1.
                Assert.Equal(-1, bookmarks.Next(3));
                Assert.Equal(1, bookmarks.Previous(3));
                // Toggling a bookmarked row again removes it, leaving one bookmark.
                bookmarks.ToggleOnRowNumber(3);
                Assert.False(bookmarks.Bookmarked(3));
                Assert.Equal(1, bookmarks.Count);

                // The delta is the time since the line before, and row 0 has none. Row 1 at
                // 10:00:01.500 after row 0 at 10:00:00 gives "01.5000", seconds with four fraction
                // digits; row 4 gives "01:00.0000", one minute.
                Assert.Equal(string.Empty, f.LogLines.GetDeltaValue(0));
                Assert.Equal("01.5000", f.LogLines.GetDeltaValue(1));
                Assert.Equal("01:00.0000", f.LogLines.GetDeltaValue(4));
            }
            using (var f = TestFiles.Load(TestFiles.Write(TestFiles.NLogLines[0], "2024-01-03 12:00:00.0000|INFO|App.Main|a day later"), TestFiles.NLogParser()))
            {
                // Larger gaps add hours and days: a line one day and two hours after the first
                // gives "1.02:00:00.0000".
                Assert.Equal("1.02:00:00.0000", f.LogLines.GetDeltaValue(1));
            }
        }

        [Fact]
        public void SettingsSurviveAFreshRead()
        {
            var config = AppConfig.Instance;
            var parser = TestFiles.NLogParser();
            parser.ParserName = "round trip";
            // Passing true makes "round trip" the default parser, as DefaultParserName shows after
            // the read-back.
            config.ParserDefinitions.SetParserDefinition(parser, true);
            var tabbed = new ParserDefinition { ParserName = "tabbed" };
            var columns = (ParserColumnsSeparator)tabbed.Columns;
            columns.Input = "a;\tINFO;\tb";
            // The separator is the two characters ";\t", and it is read back unchanged.
            columns.SetSeparators(";\t", "", "", false);
            columns.Columns[1].ColumnType = ParserColumn.ColumnTypes.Severity;
            config.ParserDefinitions.SetParserDefinition(tabbed, false);
            var filters = new FilterSet { Name = "errors only" };
            filters.Add(new FilterString(1, "ERROR", Filter.CompareTypes.Equal, Filter.AndOrTypes.And, true));
            config.FilterSets.SetFilterSet(filters);
            config.AppPreferencesConfig.FilesMRUList.AddItem("/tmp/a.log");
            config.AppPreferencesConfig.OpenFileList.Clear();
            config.AppPreferencesConfig.OpenFileList.Add("/tmp/b.log");
            config.AppPreferencesConfig.DisplayLineNumbers = false;
            // XmlWrite saves everything set above; AppConfig.AppPreferencesFile must then exist.
            config.XmlWrite();
            Assert.True(File.Exists(AppConfig.AppPreferencesFile));

            // ResetForUnitTestingOnly drops the instance, so AppConfig.Instance builds a new one,
            // read from the written file.
            AppConfig.ResetForUnitTestingOnly();
            var read = AppConfig.Instance;
            Assert.NotSame(config, read);
            Assert.Equal("round trip", read.ParserDefinitions.DefaultParserName);
            // Given a file name, GetDefaultParserDef returns the "round trip" parser with its
            // pattern and severity column.
            var readParser = read.ParserDefinitions.GetDefaultParserDef("x.log");
            Assert.Equal(TestFiles.NLogPattern, readParser.PatternString);
            Assert.Equal(1, readParser.SeverityColumn);
            var readTabbed = read.ParserDefinitions.Parsers.Single(p => p.ParserName == "tabbed");
            Assert.Equal(";\t", ((ParserColumnsSeparator)readTabbed.Columns).Separators);
            Assert.Equal(1, readTabbed.SeverityColumn);
            // The saved set comes back holding its single ERROR filter.
            var readFilter = (FilterString)((FilterSet)read.FilterSets.GetFilterSet("errors only")).Cast<Filter>().Single();
            Assert.Equal("ERROR", readFilter.Value);
            Assert.Equal("/tmp/a.log", read.AppPreferencesConfig.FilesMRUList.CopyList.First());
            Assert.Equal(new object[] { "/tmp/b.log" }, read.AppPreferencesConfig.OpenFileList.ToArray());
            Assert.False(read.AppPreferencesConfig.DisplayLineNumbers);

            // The settings are put back and written again, so later tests do not read this test's
            // parsers, open files or line number setting.
            read.ParserDefinitions.RemoveAllParserDefinitions();
            read.ParserDefinitions.DefaultParserName = string.Empty;
            read.AppPreferencesConfig.OpenFileList.Clear();
            read.AppPreferencesConfig.DisplayLineNumbers = true;
            read.XmlWrite();
        }
    }
}
