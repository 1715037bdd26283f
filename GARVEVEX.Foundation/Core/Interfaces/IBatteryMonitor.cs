namespace GARVEVEX.Foundation.Core.Interfaces
{
    public interface IBatteryMonitor
    {
        /// <summary>
        /// Charge in percent.
        /// </summary>
        int BatteryLevel { get; }
        bool IsBatteryCharging { get; }
    }
}
