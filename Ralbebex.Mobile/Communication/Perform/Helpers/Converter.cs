/*
 * Extension method that turns a timestamp string into a DateTime by passing it and
 * default(DateTime) to DateTimeUtil.TStampToDateTime. The result then goes through ToLocalTime.
 */
using System;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    public static class Converter
    {
        public static DateTime To2020DateTime(this string tstamp)
        {
            var t = tstamp;
            var dateTime = new DateTime();
            dateTime = DateTimeUtil.TStampToDateTime(t, dateTime);
            return dateTime.ToLocalTime();
        }
    }
}
