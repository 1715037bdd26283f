namespace GARVEVEX.Foundation.Core.Serilog.Sinks.SizeRollingFileSink
{
    /// <summary>
    /// Describes a file that may be a log file, together with a size to limit to.
    /// </summary>
    class SizeLimitedLogFileDescription
    {
        /// <summary>
        /// The maximum size of the log candidate file, in bytes.
        /// </summary>
        public readonly long SizeLimitBytes;
        /// <summary>
        /// The file this description limits; its name is exposed through FileName.
        /// </summary>
        public readonly LogFileInfo LogFileInfo;

        /// <summary>
        /// The full filename of the log candidate file.
        /// </summary>
        public string FileName => LogFileInfo.FileName;

        public SizeLimitedLogFileDescription(LogFileInfo logFileInfo, long sizeLimitBytes)
        {
            LogFileInfo = logFileInfo;
            SizeLimitBytes = sizeLimitBytes;
        }

        /// <summary>
        /// Returns the description for the following file in the roll sequence, keeping the same
        /// size limit so every rolled file is capped alike.
        /// </summary>
        internal SizeLimitedLogFileDescription Next()
        {
            return new SizeLimitedLogFileDescription(LogFileInfo.Next(), SizeLimitBytes);
        }
    }
}
