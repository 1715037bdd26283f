/*
 * Wraps a Serilog logger, held in _logger and built by a subclass's CreateLogger, behind
 * level-named methods that do nothing while no logger exists. The log level is held in
 * logLevelHelper, which the shown subclasses hand to Serilog as the minimum-level control, so
 * changes to LogLevel apply to a logger that already exists. The file helpers keep logs in one
 * subfolder per day, named yyMMdd, under the public "Log" directory. They use that naming to
 * delete old day folders, to zip log files and to list the newest ones.
 */
using System;
using System.IO;
using System.Linq;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Serilog;
using GARVEVEX.Foundation.Core.Serilog.Sinks.SizeRollingFileSink;
using GARVEVEX.Foundation.Core.UnityExt;
using JetBrains.Annotations;
using Serilog;
using Serilog.Events;

namespace GARVEVEX.Foundation.Core.Services.Logging
{
    [PublicAPI]
    public abstract class BaseLoggerService
    {
        /// <summary>
        /// The initializer runs before the constructor body, so the constructor copies "mylog" to
        /// LogFileInfo. Setting this property directly later does not update LogFileInfo; only
        /// CreateLogger(string) sets both.
        /// </summary>
        public string BaseLogFileName { get; set; } = "mylog";

        public BaseLoggerService()
        {
            LogFileInfo.BaseFileName = BaseLogFileName; // setup default
        }
        protected global::Serilog.ILogger _logger;

        public abstract void CreateLogger();

        public LogLevel LogLevel
        {
            get => logLevelHelper.LogLevel;
            set => logLevelHelper.LogLevel = value;
        }
        internal LogLevelHelper logLevelHelper = new LogLevelHelper();

        /// <summary>
        /// A null or empty name keeps the current one. In the shown subclasses CreateLogger returns
        /// early once a logger exists, so a later call changes only the stored name and not the
        /// logger that is writing.
        /// </summary>
        public void CreateLogger(string baseLogFileName)
        {
            if (!string.IsNullOrEmpty(baseLogFileName))
                LogFileInfo.BaseFileName = BaseLogFileName = baseLogFileName;

            CreateLogger();
        }

        /// <summary>
        /// Stays false when a subclass skips creating the logger, for example LoggerService without
        /// storage permission.
        /// </summary>
        public bool IsActive => _logger != null;

        /// <summary>
        /// Each level method below forwards to _logger; with no logger the call and its arguments
        /// are dropped without error.
        /// </summary>
        public void Information(string messageTemplate, params object[] propertyValues)
        {
            _logger?.Information(messageTemplate, propertyValues);
        }

        public void Information(Exception exception, string messageTemplate, params object[] propertyValues)
        {
            _logger?.Information(exception, messageTemplate, propertyValues);
        }

        public void Error(string messageTemplate, params object[] propertyValues)
        {
            _logger?.Error(messageTemplate, propertyValues);
        }

        public void Error(Exception exception, string messageTemplate, params object[] propertyValues)
        {
            _logger?.Error(exception, messageTemplate, propertyValues);
        }

        public void Debug(string messageTemplate, params object[] propertyValues)
        {
            _logger?.Debug(messageTemplate, propertyValues);
        }

        public void Debug(Exception exception, string messageTemplate, params object[] propertyValues)
        {
            _logger?.Debug(exception, messageTemplate, propertyValues);
        }

        public void Fatal(string messageTemplate, params object[] propertyValues)
        {
            _logger?.Fatal(messageTemplate, propertyValues);
        }

        public void Fatal(Exception exception, string messageTemplate, params object[] propertyValues)
        {
            _logger?.Fatal(exception, messageTemplate, propertyValues);
        }

        public void Verbose(string messageTemplate, params object[] propertyValues)
        {
            _logger?.Verbose(messageTemplate, propertyValues);
        }

        public void Verbose(Exception exception, string messageTemplate, params object[] propertyValues)
        {
            _logger?.Verbose(exception, messageTemplate, propertyValues);
        }

        public void Warning(string messageTemplate, params object[] propertyValues)
        {
            _logger?.Warning(messageTemplate, propertyValues);
        }

        public void Warning(Exception exception, string messageTemplate, params object[] propertyValues)
        {
            _logger?.Warning(exception, messageTemplate, propertyValues);
        }

        public void Write(LogEvent logEvent)
        {
            _logger?.Write(logEvent);
        }

        public void Write(LogEventLevel level, string messageTemplate, params object[] propertyValues)
        {
            _logger?.Write(level, messageTemplate, propertyValues);
        }

        public void Write(LogEventLevel level, Exception exception, string messageTemplate, params object[] propertyValues)
        {
            _logger?.Write(level, exception, messageTemplate, propertyValues);
        }

        /// <summary>
        /// False while no logger exists; otherwise it follows the logger's current minimum level.
        /// </summary>
        public bool IsDebugEnabled => _logger?.IsEnabled(LogEventLevel.Debug) ?? false;


        private const string LOG_DIR_NAME = "Log";
        protected const string ConsoleTimestamp = "{Timestamp:HH:mm:ss.fff zzz} ";
        protected const string MessageFormat = "{Message}{NewLine}{Exception}";


        private IFileService _fss;
        protected IFileService FileService => _fss ?? (_fss = Resolver.Resolve<IFileService>());
        private string _logPath;
        /// <summary>
        /// The path is resolved once and cached, so later changes in the file service are not
        /// picked up.
        /// </summary>
        protected string LogPath => _logPath ?? (_logPath = Resolver.Resolve<IFileService>().GetPublicPath(LOG_DIR_NAME, true));

        /// <summary>
        /// Builds the folder name for the day maxDays ago and deletes every day folder whose name
        /// sorts before it, with all its contents. With maxDays 7, folders from eight or more days
        /// back are removed, and the folder of exactly seven days ago is kept.
        /// </summary>
        public void RemoveOldLogFiles(int maxDays)
        {
            string subPathOldestFile = GetLogSubpath(DateTime.Now.AddDays(-maxDays));

            var dir = new DirectoryInfo(LogPath);
            foreach (var subDir in dir.GetDirectories())
            {
                if (subDir.Name.CompareTo(subPathOldestFile) == -1)
                    subDir.Delete(true);
            }
        }

        protected string GetLogPathForDate(DateTime dateTime, bool createFolder = true)
        {
            // Gives LogPath plus the yyMMdd folder of the given day. By default it also asks the
            // file service to create that folder.
            string logPathAbs = Path.Combine(LogPath, GetLogSubpath(dateTime));
            if (createFolder)
                FileService.CreateAbsPath(logPathAbs);
            return logPathAbs;
        }

        protected string GetLogSubpath(DateTime dateTime)
        {
            // Fixed-width digits make string order match date order within one century, which
            // RemoveOldLogFiles and the newest-first sorts rely on.
            return dateTime.ToString("yyMMdd");
        }

        public string PackLogFiles(int maxZipFileSize = 0)
        {
            // With the default name the pattern is "mylog-*.txt", so files from other base names
            // in the same folders are left out.
            string logFilePattern = BaseLogFileName + "-*.txt";

            var sortedLogSubPaths = Directory.GetDirectories(LogPath).OrderByDescending(s => s).ToList();

            // The archive sits in the log root, for example "mylogArchive.zip", and its path is
            // returned to the caller.
            var zipFile = Path.Combine(Path.Combine(LogPath, BaseLogFileName + "Archive.zip"));
            FileService.PackFiles(zipFile, sortedLogSubPaths, logFilePattern, maxZipFileSize);

            return zipFile;
        }

        public string[] GetLastLogFiles()
        {
            string logFilePattern = BaseLogFileName + "-*.txt";

            // Only the two newest day folders are searched, for example today and the last day
            // that has a folder.
            var sortedLogSubPaths = Directory.GetDirectories(LogPath).OrderByDescending(s => s).Take(2);

            // The sort uses full paths, so files of the newer folder come first. Example: two
            // files in the newest folder and four in the one before give both newer files plus the
            // highest-named file of the older folder.
            var logFiles = sortedLogSubPaths.SelectMany(d => Directory.GetFiles(d, logFilePattern)).OrderByDescending(f => f).Take(3);
            return logFiles.ToArray();
        }

    }
}
