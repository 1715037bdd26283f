using System;
using System.IO;
using System.Linq;
using System.Text;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting;

namespace GARVEVEX.Foundation.Core.Serilog.Sinks.SizeRollingFileSink
{
    /// <summary>
    /// Writes to the newest log file of the folder that logDirectory gives at each event, and
    /// rolls to the next file when the folder changes, the file reaches the size limit or a
    /// roll-over is forced.
    /// </summary>
    public class RollingFileSink : ILogEventSink, IDisposable
    {
        private readonly object _lock = new object();
        private readonly ITextFormatter _formatter;
        private readonly Func<string> _logDirectory;
        private readonly long? _fileSizeLimitBytes;
        private readonly TimeSpan? _retainedFileDurationLimit;
        private SizeLimitedLogFileDescription _current;
        private StreamWriter _writer;

        public RollingFileSink(ITextFormatter formatter, Func<string> logDirectory, TimeSpan? retainedFileDurationLimit, long? fileSizeLimitBytes)
        {
            _formatter = formatter;
            _logDirectory = logDirectory;
            _retainedFileDurationLimit = retainedFileDurationLimit;
            _fileSizeLimitBytes = fileSizeLimitBytes;
        }

        public void Emit(LogEvent logEvent)
        {
            lock (_lock)
            {
                var directory = _logDirectory();
                if (_current == null || _current.LogFileInfo.Directory != directory)
                    Open(FirstFile(directory));
                else if (_writer == null || (_current.SizeLimitBytes > 0 && _writer.BaseStream.Length >= _current.SizeLimitBytes))
                    Open(_current.Next());

                _formatter.Format(logEvent, _writer);
                _writer.Flush();
            }
        }

        /// <summary>
        /// Closes the current file; the next event starts a new one.
        /// </summary>
        public void ForceRollOver()
        {
            lock (_lock)
            {
                _writer?.Dispose();
                _writer = null;
            }
        }

        public void Dispose()
        {
            ForceRollOver();
        }

        /// <summary>
        /// Continues the folder's newest file, so a restart on the same day appends.
        /// </summary>
        private SizeLimitedLogFileDescription FirstFile(string directory)
        {
            var first = new LogFileInfo(directory, 1);
            var prefix = Path.GetFileName(first.FileName).Replace("001.txt", "");
            var last = Directory.GetFiles(directory, prefix + "*.txt")
                .Select(f => int.TryParse(Path.GetFileNameWithoutExtension(f).Substring(prefix.Length), out var n) ? n : 0)
                .DefaultIfEmpty(1)
                .Max();
            return new SizeLimitedLogFileDescription(new LogFileInfo(directory, Math.Max(last, 1)), _fileSizeLimitBytes ?? 0);
        }

        private void Open(SizeLimitedLogFileDescription description)
        {
            _writer?.Dispose();
            _current = description;
            var stream = new FileStream(description.FileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
            _writer = new StreamWriter(stream, new UTF8Encoding(false));
            RemoveExpiredFiles(description.LogFileInfo.Directory);
        }

        private void RemoveExpiredFiles(string directory)
        {
            if (_retainedFileDurationLimit == null)
                return;

            var cutoff = DateTime.Now - _retainedFileDurationLimit.Value;
            foreach (var file in Directory.GetFiles(directory, LogFileInfo.BaseFileName + "-*.txt").Where(f => File.GetLastWriteTime(f) < cutoff))
                File.Delete(file);
        }
    }
}
