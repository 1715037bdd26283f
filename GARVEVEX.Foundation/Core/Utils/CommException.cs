using System;

namespace GARVEVEX.Foundation.Core.Utils
{
    /// <summary>
    /// A failed send; Requeue tells whether the message goes back into the queue.
    /// </summary>
    public class CommException : Exception
    {
        public CommException(string message) : base(message)
        {
        }

        public bool Requeue { get; set; }
    }
}
