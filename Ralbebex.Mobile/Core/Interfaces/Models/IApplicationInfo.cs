/*
 * Declares application-wide values. Mode, environment, name, version, both URLs and the restart
 * flag can be set, while IsGA, IsDemoMode and IsProduction are read-only.
 */
using Ralbebex.Mobile.Core.Enums;

namespace Ralbebex.Mobile.Core.Interfaces.Models
{
	public interface IApplicationInfo
	{
        ApplicationMode ApplicationMode { get; set; }
        Environment Environment { get; set; }
        string AppName { get; set; }
        string AppVersion { get; set; }
        bool IsGA { get; }
        string OrderUrl { get; set; }
        string ServiceUrl { get; set; }
        bool IsRestarted { get; set; }
        bool IsDemoMode { get; }
        bool IsProduction { get; }
	}
}
