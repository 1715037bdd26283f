/*
 * Builds a file-backed Serilog logger once, and only when the permission service reports storage
 * permission; otherwise _logger stays null and a later call can try again. Debug builds log at
 * Debug level with no file size limit and also write to Trace. Other builds log at Information
 * level with a 1 MB file limit. Every event gets the thread id and thread counts that the output
 * templates print.
 */
using System;
using System.Diagnostics;
using System.Threading;
using GARVEVEX.Foundation.Core.Interfaces;
using JetBrains.Annotations;
using Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using GARVEVEX.Foundation.Core.Serilog;
using GARVEVEX.Foundation.Core.Serilog.Sinks.SizeRollingFileSink;
using GARVEVEX.Foundation.Core.UnityExt;

namespace GARVEVEX.Foundation.Core.Services.Logging
{
    [PublicAPI]
    public class LoggerService : BaseLoggerService, ILoggerService
    {
        public override void CreateLogger()
        {
            if (_logger != null)
                return;

            var permissionService = Resolver.Resolve<IPermissionService>();
            // A missing permission service counts as having no permission.
            var hasStoragePermission = permissionService?.HasStoragePermission ?? false;
            if (hasStoragePermission == false)
                return;  // don't get serilog involved if we don't have storage permission

            var usingDebugFilter = CoreRegistrar.IsDebugBuild;

            // Set before the configuration is built so the level control starts here; this
            // replaces any LogLevel set before creation.
            logLevelHelper.LogLevel = usingDebugFilter ? LogLevel.Debug : LogLevel.Information;

            // GetLogPathForNow is passed as a delegate, so the sink gets the day folder when it
            // calls it rather than when the logger is built.
            var loggerConfig = new LoggerConfiguration()
                .MinimumLevel.ControlledBy(logLevelHelper)
                .Enrich.With(new ThreadIdEnricher())
                .Enrich.With(new ThreadCountEnricher())
                .WriteTo.RollingFile(
                    out _rollingFileSink,
                    outputTemplate: FileLogFormat,
                    logDirectory: GetLogPathForNow,
                    retainedFileDurationLimit: null,
                    fileSizeLimitBytes: usingDebugFilter ? (long?)null : MaxLogFileSizeBytes
                );

            // The builder is changed after the chained calls, which only works because this runs
            // before CreateLogger below.
            if (usingDebugFilter)
                loggerConfig.WriteTo.Trace(outputTemplate: ConsoleLogFormat);

            _logger = loggerConfig.CreateLogger();

            if (usingDebugFilter)
                _logger.Warning($"CoreRegistrar.IsDebugBuild: {usingDebugFilter} (app sets this, not Foundation)");
        }

        /// <summary>
        /// Filled through the out parameter when the rolling file is configured; stays null if
        /// creation was skipped.
        /// </summary>
        private RollingFileSink _rollingFileSink;

        /// <summary>
        /// 1024 * 1024 = 1,048,576 bytes, applied only outside debug builds.
        /// </summary>
        const int MaxLogFileSizeBytes = 1024 * 1024;

        protected const string LogFormat = "[{Level:u3}] ({ThreadId}) (T - OS/TP: {ThreadCountOS}/{ThreadCountTP}) {Message}{NewLine}{Exception}";
        protected const string FileLogFormat = "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] ({ThreadId}) (T - OS/TP: {ThreadCountOS}/{ThreadCountTP}) {Message}{NewLine}{Exception}";
        protected const string ConsoleLogFormat = "{Timestamp:HH:mm:ss.fff zzz} [{Level:u3}] ({ThreadId}) (T - OS/TP: {ThreadCountOS}/{ThreadCountTP}) {Message}{NewLine}{Exception}";
        class ThreadIdEnricher : ILogEventEnricher
        {
            public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
            {
                logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("ThreadId", Thread.CurrentThread.ManagedThreadId));
            }
        }

        /// <summary>
        /// ThreadCountTP is the number of busy pool worker threads, the maximum minus the available
        /// count. For example, 32767 max and 32760 available gives 7.
        /// </summary>
        class ThreadCountEnricher : ILogEventEnricher
        {
            IPlatformService _platformService;

            public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
            {
                logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("ThreadCountOS", PlatformService.ActiveThreadCount));
                ThreadPool.GetMaxThreads(out var maxWorkerThreads, out var maxCompletionPorts);
                ThreadPool.GetAvailableThreads(out var availableWorkerThreads, out var availableCompletionPorts);
                logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("ThreadCountTP", maxWorkerThreads - availableWorkerThreads));
            }

            IPlatformService PlatformService => _platformService ?? (_platformService = Resolver.Resolve<IPlatformService>());
        }

        protected string GetLogPathForNow()
        {
            return GetLogPathForDate(DateTime.Now);
        }

        /// <summary>
        /// Does nothing when no file sink was created.
        /// </summary>
        public void ForceRollOver()
        {
            _rollingFileSink?.ForceRollOver();
        }
    }



}
