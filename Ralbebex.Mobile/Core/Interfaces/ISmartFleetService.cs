/*
 * Declares one status query that returns a two-valued enum.
 */
namespace Ralbebex.Mobile.Core.Interfaces
{
    public interface ISmartFleetService
    {
        SmartFleetServiceStatus GetStatus();
    }

    public enum SmartFleetServiceStatus
    {
        IsReady = 0,
        /// <summary>
        /// Installed is an alias of IsReady (0), so the two compare equal.
        /// </summary>
        Installed = IsReady,
        NotInstalled = 1,
        Uninstalled = NotInstalled,
    }

}
