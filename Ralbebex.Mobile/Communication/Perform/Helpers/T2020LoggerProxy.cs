/*
 * Logger whose base PrefixLoggerProxy is given the prefix "2020Comm", or "2020Comm", a space and
 * the caller's text.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    public class T2020LoggerProxy : PrefixLoggerProxy
    {
        public T2020LoggerProxy() : base("2020Comm") { }
        public T2020LoggerProxy(string info) : base("2020Comm " + info) { }
    }
}
