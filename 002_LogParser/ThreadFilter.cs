/*
 * Runs a filter set over a list of log lines on a worker thread, collecting each line the set
 * includes into a second list that the caller takes with ExtractLogLines once Finished is raised.
 * If the set has no filter applied, the input list itself becomes the result. A stop request ends
 * the scan early and suppresses Finished, leaving only a partial result.
 */
using System.Collections.Generic;

namespace Bellavex.LogParser
{
    public class ThreadFilter : ThreadWorker
    {
        private IFilterSet _filterSet;
        private ILines _lines;
        private List<Line> _logLines = new List<Line>();
        private List<Line> _logLinesFiltered = new List<Line>();

        public ThreadFilter(ILines lines, List<Line> logLines, IFilterSet filterSet) 
            : base("ThreadFilter")
        {
            _lines = lines;
            _filterSet = filterSet;
            _logLines = logLines;
        }

        public IFilterSet FilterSet
        {
            get { return _filterSet; }
        }

        public List<Line> ExtractLogLines()
        {
            // Hands back the filtered list; the input field is replaced with a new empty list,
            // while _logLinesFiltered still refers to the returned list.
            List<Line> theLogLineList = _logLinesFiltered;

            _logLines = new List<Line>();

            return theLogLineList;
        }

        private bool ShouldApplyFilter()
        {
            return (_filterSet.FilterApplied);
        }

        protected override void DoWork()
        {
            if (!ShouldApplyFilter())
            {
                // No copy is made here: the result is the same list object that was passed to the
                // constructor.
                _logLinesFiltered = _logLines;
                OnNotify(NotifyType.Finished);                
                return;
            }

            ApplyFilter();

            if (! _shouldStop)
            {
                OnNotify(NotifyType.Finished);
            }
        }

        private void ApplyFilter()
        {
            _logLinesFiltered = new List<Line>();

            int lineCount = _logLines.Count;

            for (int i = 0; i < lineCount; ++i)
            {
                var line = _logLines[i];

                if (_filterSet.IsLogLineIncluded(_lines, _lines.ParserDef, line, _lines.ParserDef.DateTimeFormat))
                {
                    _logLinesFiltered.Add(line);
                }

                if (_shouldStop)
                {
                    break;
                }
            }
        }       
    }
}
