using System.Collections.Generic;

namespace GARVEVEX.Foundation.Core.Interfaces
{
    public interface IAppCenterReporterService
    {
        void AddEvent(string name, Dictionary<string, string> properties, bool isFeature = false);
    }
}
