/*
 * Three fixed statuses, Early, OnTime and Late; the private constructor blocks new instances, and
 * with no equality override, comparisons are by reference.
 */
using Ralbebex.Mobile.Ui.Core.Extensions;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Converters
{
    public class TargetTimeStatus
    {
        int _status;
        private TargetTimeStatus (int status) => _status = status;

        public static TargetTimeStatus Early = new TargetTimeStatus (1);
        public static TargetTimeStatus OnTime = new TargetTimeStatus (2);
        public static TargetTimeStatus Late = new TargetTimeStatus (3);
    }
}
