using System.Diagnostics;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;

namespace GARVEVEX.Foundation.Core.Utils
{
    /// <summary>
    /// Logs how long a piece of work took, while profiling is Enabled.
    /// </summary>
    public class Profiler
    {
        public static bool Enabled { get; set; }

        private readonly string _name;
        private readonly Stopwatch _stopwatch = Stopwatch.StartNew();

        public Profiler(string name)
        {
            _name = name;
        }

        public void Stop()
        {
            _stopwatch.Stop();
            if (Enabled)
                Resolver.Resolve<ILoggerService>()?.Debug("Profiler -- {0}: {1} ms", _name, _stopwatch.ElapsedMilliseconds);
        }
    }
}
