/*
 * Creates a Trace-only logger at Debug level as soon as the object is constructed, using a shorter
 * template without the thread fields. It writes no files, so ForceRollOver has nothing to do.
 */
using System;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Serilog;
using Serilog;
using Serilog.Events;

namespace GARVEVEX.Foundation.Core.Services.Logging
{
    public class TraceLoggerService : BaseLoggerService, ILoggerService
    {

        public TraceLoggerService() : base()
        {
            // The base constructor has already run, so the logger can be used right after
            // construction.
            CreateLogger();
        }


        public override void CreateLogger()
        {
            if (_logger != null)
                return;

            logLevelHelper.LogLevel = LogLevel.Debug;

            _logger = new LoggerConfiguration()
                .MinimumLevel.ControlledBy(logLevelHelper)
                .WriteTo.Trace(outputTemplate: ConsoleLogFormat)
                .CreateLogger();
        }

        protected const string ConsoleLogFormat = "{Timestamp:HH:mm:ss.fff zzz} [{Level:u3}] {Message}{NewLine}{Exception}";

        public void ForceRollOver()
        {

        }
    }
}
