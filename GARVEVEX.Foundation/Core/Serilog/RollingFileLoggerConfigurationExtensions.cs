using System;
using GARVEVEX.Foundation.Core.Serilog.Sinks.SizeRollingFileSink;
using Serilog;
using Serilog.Configuration;
using Serilog.Formatting.Display;

namespace GARVEVEX.Foundation.Core.Serilog
{
    public static class RollingFileLoggerConfigurationExtensions
    {
        /// <summary>
        /// Log files in the folder that logDirectory gives at each event, limited in size when
        /// fileSizeLimitBytes is set; the sink is handed out for ForceRollOver.
        /// </summary>
        public static LoggerConfiguration RollingFile(this LoggerSinkConfiguration sinkConfiguration, out RollingFileSink sink, string outputTemplate, Func<string> logDirectory, TimeSpan? retainedFileDurationLimit, long? fileSizeLimitBytes)
        {
            sink = new RollingFileSink(new MessageTemplateTextFormatter(outputTemplate), logDirectory, retainedFileDurationLimit, fileSizeLimitBytes);
            return sinkConfiguration.Sink(sink);
        }
    }
}
