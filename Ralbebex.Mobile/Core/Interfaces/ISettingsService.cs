/*
 * Declares the settings contract: read-only key names paired with flags, a developer-options
 * switch enabled through a Task, a boolean setter that returns a bool, and values for timing the
 * safe-confirmation reminder.
 */
using System.Threading.Tasks;
using System;

namespace Ralbebex.Mobile.Core.Interfaces
{
    public interface ISettingsService
    {
        string DeveloperOptionKey { get; }
        string BypassActivationKey { get; }
        bool BypassActivation { get; set; }
        string FeaturesTrackingKey { get; }
        bool FeaturesTracking { get; }
        DateTime SafeConfirmationPageLastTrigger { get; set; }
        int DaysInterval { get; }
        Task EnableDeveloperOptions();
        bool IsDeveloperOptionsEnabled { get; }
        bool SetSetting(string key, bool value);
        void ReactivateDevice();
        bool RemindSafePage();
    }
}
