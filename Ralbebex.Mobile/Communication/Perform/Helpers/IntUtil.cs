/*
 * Converts between strings and ints, falling back to a default value instead of failing.
 */
namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    public class IntUtil
    {
        /// <summary>
        /// Any text that int.TryParse rejects, such as null, "abc" or "99999999999", yields 0, the
        /// same result as "0".
        /// </summary>
        public static int Parse(string str)
        {
            int ival = 0;
            if (!int.TryParse(str, out ival))
            {
                return 0;
            }
            return ival;
        }
        /// <summary>
        /// A null value becomes the default's text: ToIntString(null, -1) gives "-1", and
        /// ToIntString(5) gives "5".
        /// </summary>
        public static string ToIntString(int? ival, int defaultVal = 0)
        {
            return (ival != null) ? ((int)ival).ToString() : defaultVal.ToString();
        }
    }
}
