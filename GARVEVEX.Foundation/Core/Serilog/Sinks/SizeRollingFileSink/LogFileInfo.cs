using System.IO;

namespace GARVEVEX.Foundation.Core.Serilog.Sinks.SizeRollingFileSink
{
    /// <summary>
    /// One file of the roll sequence in a log folder: &lt;BaseFileName&gt;-&lt;sequence&gt;.txt.
    /// </summary>
    public class LogFileInfo
    {
        /// <summary>
        /// Shared by every sink; the logger service sets it.
        /// </summary>
        public static string BaseFileName { get; set; } = "mylog";

        public LogFileInfo(string directory, int sequence)
        {
            Directory = directory;
            Sequence = sequence;
        }

        public string Directory { get; }

        public int Sequence { get; }

        public string FileName => Path.Combine(Directory, $"{BaseFileName}-{Sequence:D3}.txt");

        public LogFileInfo Next()
        {
            return new LogFileInfo(Directory, Sequence + 1);
        }
    }
}
