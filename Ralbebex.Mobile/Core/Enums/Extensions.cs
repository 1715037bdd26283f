/*
 * Gives boolean checks over configuration enums, each returning true when the value is one of two
 * listed members.
 */
namespace Ralbebex.Mobile.Core.Enums
{
    public static class Extensions
    {
        /// <summary>
        /// Both (3) and Route (1) return true, while Stop (2) and None (0) return false.
        /// </summary>
        public static bool RouteDelayEnabled(this DelayMode delayMode)
        {
            return delayMode == DelayMode.Route || delayMode == DelayMode.Both;
        }

        public static bool ItemException(this ShowExceptionMenu showExceptionMenu)
        {
            return showExceptionMenu == ShowExceptionMenu.ItemOnly || showExceptionMenu == ShowExceptionMenu.JobAndItem;
        }

        /// <summary>
        /// None and the values 4 to 7 (RemoveFromRoute, FlagForLater, ShowMenu and ShowButton)
        /// return false here and in AllowMissJob.
        /// </summary>
        public static bool AllowMissStop(this MissOption missOption)
        {
            return missOption == MissOption.StopAndJob || missOption == MissOption.StopOnly;
        }

        public static bool AllowSkipStop(this SkipOption skipOption)
        {
            return skipOption == SkipOption.StopAndJob || skipOption == SkipOption.StopOnly;            
        }

        /// <summary>
        /// StopLevel is an alias of JobOnly (2), so a StopLevel setting passes this check but fails
        /// AllowMissStop.
        /// </summary>
        public static bool AllowMissJob(this MissOption missOption)
        {
            return missOption == MissOption.StopAndJob || missOption == MissOption.JobOnly;
        }

        public static bool AllowSkipJob(this SkipOption skipOption)
        {
            return skipOption == SkipOption.StopAndJob || skipOption == SkipOption.JobOnly;
        }

        /// <summary>
        /// Count and Automatic are aliases of the two enabled members, so they also return true;
        /// Off and Disabled return false.
        /// </summary>
        public static bool IsEnabled(this ConfirmLoadMode confirmLoadMode)
        {
            return confirmLoadMode == ConfirmLoadMode.Enabled || confirmLoadMode == ConfirmLoadMode.EnabledScanCompletes;
        }
    }
}
