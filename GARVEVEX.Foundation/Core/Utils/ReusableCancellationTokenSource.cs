using System.Threading;

namespace GARVEVEX.Foundation.Core.Utils
{
    /// <summary>
    /// Hands out tokens from one source until it is cancelled; the next GetToken starts a new one.
    /// </summary>
    public class ReusableCancellationTokenSource
    {
        private readonly object _lock = new object();
        private CancellationTokenSource _source;

        public CancellationToken GetToken()
        {
            lock (_lock)
            {
                if (_source == null || _source.IsCancellationRequested)
                    _source = new CancellationTokenSource();
                return _source.Token;
            }
        }

        /// <summary>
        /// True when a running source was cancelled.
        /// </summary>
        public bool Cancel()
        {
            lock (_lock)
            {
                if (!IsActive())
                    return false;
                _source.Cancel();
                return true;
            }
        }

        public bool IsActive()
        {
            lock (_lock)
                return _source != null && !_source.IsCancellationRequested;
        }

        public void Release()
        {
            lock (_lock)
            {
                _source?.Dispose();
                _source = null;
            }
        }
    }
}
