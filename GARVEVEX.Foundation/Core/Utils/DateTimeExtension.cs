using System;

namespace GARVEVEX.Foundation.Core.Utils
{
    public static class DateTimeExtension
    {
        /// <summary>
        /// A time after the wGLN minimum; default and minimum values mean "no time".
        /// </summary>
        public static bool IsValidDateTime(this DateTime dateTime)
        {
            return dateTime > DateTimeUtil.wGlnMinDateTime;
        }
    }
}
