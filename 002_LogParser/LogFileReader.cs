/*
 * Opens a log file for shared reading and turns its text into numbered Line objects, reporting
 * progress through events. OpenIfExists with an encoding name must run first. It clears any
 * earlier streams and raises the opening event. It then either hands the reader to a
 * ThreadLoadFileManager, whose completion event is forwarded as the loaded event, or reads up to
 * the preview count on the caller's thread. The final loaded event sets FileLoaded, and only then
 * does Refresh act. Refresh reopens a file that looks replaced, shrunk or forced, and otherwise
 * reads the lines appended since the last read.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Bellavex.LogParser
{
    public class LogFileReader
    {
        private static Logger _logger = LogManager.GetCurrentClassLogger();

        private ThreadLoadFileManager _threadLoadFileManager;
        private TextReader _reader;
        /// <summary>
        /// The open stream's Length follows appends to the file it was opened on; Refresh compares
        /// it with the length now at the path.
        /// </summary>
        private FileStream _fileStream;
        private BufferedStream _bufferedStream;
        /// <summary>
        /// Size and timestamps from the open or the last refresh, compared against a fresh FileInfo
        /// to spot truncation or replacement.
        /// </summary>
        private FileInfo _fileInfo;
        private ILogFile _logFile;
        /// <summary>
        /// Null makes the StreamReader detect the encoding from a byte order mark.
        /// </summary>
        private Encoding _encoding;

        // Limit the number of lines read from a file to make the file load quicker
        private int _previewCount = -1;

        // the number of the next line a refresh reads: lines held back while a filter runs are not yet in the rows
        private int _nextLineNumber;

        /// <summary>
        /// A previewCount of -1 means a full load through the thread manager; any other value caps
        /// the lines read on the caller's thread.
        /// </summary>
        public LogFileReader(ILogFile logFile, string fileName, int previewCount)
        {
            _logFile = logFile;
            _previewCount = previewCount;
            FileName = fileName;
            FileLoaded = false;
            _threadLoadFileManager = new ThreadLoadFileManager();
            _threadLoadFileManager.LoadFileCompleteEvent += ThreadLoadFileManager_LoadFileCompleteEvent;
        }

        public bool FileLoaded { get; private set; }

        public string FileName { get; private set; }

        // delegates

        public delegate void OpeningEventHandler();

        public event LogFileReader.OpeningEventHandler OpeningEvent;

        private void OnOpeningEvent()
        {
            if (OpeningEvent != null)
            {
                OpeningEvent();
            }
        }

        public delegate void LoadingEventHandler();

        public event LogFileReader.LoadingEventHandler LoadingEvent;

        private void OnLoadingEvent()
        {
            if (LoadingEvent != null)
            {
                LoadingEvent();
            }
        }

        public delegate void LoadedEventHandler(List<Line> lines, bool finishedLoading);

        public event LogFileReader.LoadedEventHandler LoadedEvent;

        private void OnLoadedEvent(List<Line> lines, bool finishedLoading)
        {
            // Set before the handlers run, so a handler can already call Refresh; a batch with
            // finishedLoading false leaves Refresh returning false.
            FileLoaded = finishedLoading;

            if (LoadedEvent != null)
            {
                LoadedEvent(lines, finishedLoading);
            }
        }

        public delegate void RefreshedEventHandler(List<Line> lines);

        public event LogFileReader.RefreshedEventHandler RefreshedEvent;

        private void OnRefreshedEvent(List<Line> lines)
        {
            if (RefreshedEvent != null)
            {
                RefreshedEvent(lines);
            }
        }

        private void ThreadLoadFileManager_LoadFileCompleteEvent(List<Line> lines, bool finishedLoading)
        {
            OnLoadedEvent(lines, finishedLoading);
        }

        public void Cleanup()
        {
            // The loader is cleaned up before the reader it was handed is closed below.
            if (_threadLoadFileManager != null)
            {
                _threadLoadFileManager.Cleanup();
            }

            // The reader wraps the buffered stream, which wraps the file stream, so they close
            // outermost first. Each field is then set to null so a second call skips it and
            // Refresh knows to reopen.
            if (_reader != null)
            {
                _logger.Trace("Closing reader");

                _reader.Close();
                _reader.Dispose();
                _reader = null;
            }

            if (_bufferedStream != null)
            {
                _logger.Trace("Closing buffered stream");

                _bufferedStream.Close();
                _bufferedStream.Dispose();
                _bufferedStream = null;
            }

            if (_fileStream != null)
            {
                _logger.Trace("Closing file stream");

                _fileStream.Close();
                _fileStream.Dispose();
                _fileStream = null;
            }
        }

        public void OpenIfExists(string encodingName)
        {
            // Encoding.GetEncoding throws on an unknown name here, outside the try below, so the
            // exception reaches the caller.
            _encoding = string.IsNullOrEmpty(encodingName) ? null : Encoding.GetEncoding(encodingName);
            OpenIfExists();
        }

        private void OpenIfExists()
        {
            try
            {
                // Any earlier streams are closed before a reopen, and numbering restarts at 0. A
                // missing file leaves _reader null, and errors are only logged, so callers test
                // _reader to learn whether the open worked.
                Cleanup();
                OnOpeningEvent();
                _nextLineNumber = 0;

                var fi = new FileInfo(FileName);
                if (fi.Exists)
                {
                    // FileShare.ReadWrite and Delete let the writing process keep appending, and
                    // let the file be renamed or deleted while it is open here.
                    _fileStream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
                    _fileInfo = fi;
                    _bufferedStream = new BufferedStream(_fileStream);
                    if (_encoding != null)
                    {
                        // TextReader.Synchronized makes each read call lock the reader, since the
                        // load thread and Refresh can both read from it.
                        _reader = TextReader.Synchronized(new StreamReader(_bufferedStream, _encoding));
                    }
                    else
                    {
                        // With detection on, a byte order mark picks the encoding; otherwise
                        // StreamReader uses UTF-8.
                        _reader = TextReader.Synchronized(new StreamReader(_bufferedStream, true));
                    }

                    if (_previewCount == -1)
                    {
                        LoadLinesOnBackgroundThread();
                    }
                    else
                    {
                        LoadLinesOnCallersThread();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error opening log file: " + FileName + "; Message: " + ex.Message);
            }
        }

        private void LoadLinesOnBackgroundThread()
        {
            _threadLoadFileManager.StartLoadFileThread(_reader);
            OnLoadingEvent();
        }

        private void LoadLinesOnCallersThread()
        {
            int lineNumber = 0;
            string singleLine = _reader.ReadLine();
            var lines = new List<Line>();

            while (lineNumber < _previewCount)
            {
                if (singleLine == null)
                {
                    break;
                }

                var logLine = new Line(singleLine, lineNumber++);
                lines.Add(logLine);

                singleLine = _reader.ReadLine();
            }

            OnLoadedEvent(lines, true);
        }

        /// <summary>
        /// Returns false until loading has finished or when the file is gone. A null reader, after
        /// Cleanup or a failed open, leads to a fresh open instead of reading on.
        /// </summary>
        public bool Refresh(bool force = false)
        {
            if (!FileLoaded)
            {
                return false;
            }

            var fi = new FileInfo(FileName);
            if (!fi.Exists)
            {
                return false;
            }

            bool refreshedDataAvailable = false;

            if (_reader == null)
            {
                OpenIfExists();
                refreshedDataAvailable = _reader != null;
            }
            else
            {
                // For example, if the file was 1000 bytes at the last read and is now 400, it was
                // truncated and is read again from the start. Exceptions are logged at trace level
                // and the method returns false.
                try
                {
                    // a new creation time tells a replaced file on Windows; elsewhere Mono gives the inode's change
                    // time, which every append changes: there a file at the path longer than the one open is another
                    if (force ||
                        _fileInfo == null ||
                        (Environment.OSVersion.Platform == PlatformID.Win32NT && _fileInfo.CreationTime != fi.CreationTime) ||
                        fi.Length < _fileInfo.Length ||
                        fi.Length > _fileStream.Length)
                    {
                        OpenIfExists();
                        refreshedDataAvailable = _reader != null;
                    }
                    else
                    {
                        refreshedDataAvailable = ReadAllNewLines(fi);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Trace("Exception occurred during refresh: " + ex.Message);
                }
            }

            return refreshedDataAvailable;
        }

        /// <summary>
        /// The StreamReader continues from where it stopped, so only text after the last line read
        /// comes back. Numbering continues from the larger of the row count and _nextLineNumber.
        /// With 50 rows, _nextLineNumber at 60 and 3 new lines, the new lines are 60, 61 and 62,
        /// and _nextLineNumber becomes 63.
        /// </summary>
        private bool ReadAllNewLines(FileInfo fi)
        {
            bool refreshedDataAvailable = false;
            _fileInfo = fi;
            string singleLine = _reader.ReadLine();

            var lines = new List<Line>();

            var lineNumber = Math.Max(_logFile.LogLines.RowCount, _nextLineNumber);
            while (singleLine != null)
            {
                var logLine = new Line(singleLine, lineNumber++);
                lines.Add(logLine);

                singleLine = _reader.ReadLine();
                refreshedDataAvailable = true;
            }
            _nextLineNumber = lineNumber;

            // Raised even when no line was read; the return value tells the caller whether any
            // arrived.
            OnRefreshedEvent(lines);

            return refreshedDataAvailable;
        }

    } // end class
} // end namespace
