/*
 * Maps a RoutingStatus to a style color for binding. Convert parses the bound value into a status
 * and hands it to BoxesPlusText, which groups related statuses under one resource prefix. GetColor
 * then appends a suffix chosen by the ForText flag fixed at construction. One instance therefore
 * serves either label text or the colored box behind it, and RoutingStatusColorManager keeps one
 * of each.
 */
using System;
using System.Globalization;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.UiControls.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Unity;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;

namespace Ralbebex.Mobile.Ui.Converters
{
    public class RoutingStatusToColorConverter : IValueConverter
    {
        /// <summary>
        /// Fixed at true, so Convert always takes the BoxesPlusText branch and GetColor's suffix
        /// depends on ForText alone.
        /// </summary>
        public static bool UseShadedBoxes => true;
        public bool ForText { get; set; }
        public IStyleService StyleService
        {
            get;
            set;
        }

        public RoutingStatusToColorConverter(IUnityContainer container, bool forText)
        {
            StyleService = container.Resolve<IStyleService>();
            ForText = forText;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value throws on ToString; otherwise the string form is parsed with UNKNOWN
            // given as the default status.
            RoutingStatus status = EnumUtil.Parse(value.ToString(), RoutingStatus.UNKNOWN);
            if (UseShadedBoxes)
            {
                return BoxesPlusText(status);
            }
            return ColoredText(status);
        }

        /// <summary>
        /// In text mode this gives the same result as BoxesPlusText; in box mode it returns the
        /// default background color instead of a status color.
        /// </summary>
        public object ColoredText(RoutingStatus status)
        {
            if (ForText)
            {
                return BoxesPlusText(status);
            }
            return StyleService.GetColor("Default_BackgroundColor", "Black");
        }

        /// <summary>
        /// Several statuses share one prefix, e.g. Failure, Reject and MISSED all use
        /// RoutingStatusLabel_EXCEPTION; any status not listed falls to RoutingStatusLabel_UNKNOWN.
        /// </summary>
        public object BoxesPlusText(RoutingStatus status)
        {
            switch (status)
            {
                case RoutingStatus.ARRIVE:
                    return GetColor("RoutingStatusLabel_ARRIVE");

                case RoutingStatus.BEGIN:
                case RoutingStatus.Scheduled:
                case RoutingStatus.LOADED_IN_DEVICE:
                    return GetColor("RoutingStatusLabel_BEGIN");

                case RoutingStatus.BadAddress:
                case RoutingStatus.Failure:
                case RoutingStatus.Reject:
                case RoutingStatus.EXCEPTION:
                case RoutingStatus.MISSED:
                case RoutingStatus.WrongAddress:
                case RoutingStatus.ExceptionItem:
                    return GetColor("RoutingStatusLabel_EXCEPTION");

                case RoutingStatus.COMPLETE:
                case RoutingStatus.Delivered:
                case RoutingStatus.PartialSuccess:
                case RoutingStatus.Success:
                case RoutingStatus.Canceled:
                case RoutingStatus.REFUSED:
                    return GetColor("RoutingStatusLabel_COMPLETE");

                case RoutingStatus.PENDING:
                    return GetColor("RoutingStatusLabel_PENDING");

                case RoutingStatus.REOPENED:
                case RoutingStatus.ReopenedSent:
                    return GetColor("RoutingStatusLabel_REOPENED");

                case RoutingStatus.NEW:
                    return GetColor("RoutingStatusLabel_NEW");

                case RoutingStatus.PAUSED:
                    return GetColor("RoutingStatusLabel_PAUSED");

                default:
                    return GetColor("RoutingStatusLabel_UNKNOWN");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        // A little helper to make this code a little smaller
        protected Color GetColor(string rscIdPrefix)
        {
            // Example: ARRIVE in text mode looks up RoutingStatusLabel_ARRIVE_TextColor and in box
            // mode RoutingStatusLabel_ARRIVE_BackgroundColor, with "Black" passed as the fallback
            // argument.
            return StyleService.GetColor(rscIdPrefix + ((ForText && UseShadedBoxes) ? "_TextColor" : "_BackgroundColor"), "Black");
        }
    }
}
