using System.Collections.Generic;

namespace GARVEVEX.Foundation.Core.Interfaces
{
    public interface IAppCenterReporterService
    {
        /// <summary>
        /// Reports a usage event; a critical one is sent ahead of the others.
        /// </summary>
        void AddEvent(string name, Dictionary<string, string> properties, bool critical = false);
    }
}
