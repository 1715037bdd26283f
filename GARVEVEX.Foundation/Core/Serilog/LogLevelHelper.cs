using GARVEVEX.Foundation.Core.Interfaces;
using Serilog.Core;
using Serilog.Events;

namespace GARVEVEX.Foundation.Core.Serilog
{
    /// <summary>
    /// A level switch set through the app's LogLevel, so the level can change while logging.
    /// </summary>
    public class LogLevelHelper : LoggingLevelSwitch
    {
        private LogLevel _logLevel = LogLevel.Information;

        public LogLevel LogLevel
        {
            get => _logLevel;
            set
            {
                _logLevel = value;
                MinimumLevel = ToLogEventLevel(value);
            }
        }

        private static LogEventLevel ToLogEventLevel(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.All:
                case LogLevel.Verbose:
                    return LogEventLevel.Verbose;
                case LogLevel.Debug:
                    return LogEventLevel.Debug;
                case LogLevel.Warning:
                    return LogEventLevel.Warning;
                case LogLevel.Error:
                    return LogEventLevel.Error;
                case LogLevel.Fatal:
                    return LogEventLevel.Fatal;
                default:
                    return LogEventLevel.Information;
            }
        }
    }
}
