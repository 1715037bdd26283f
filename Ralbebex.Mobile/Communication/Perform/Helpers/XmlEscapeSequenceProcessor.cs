using System;
using System.Collections.Concurrent;
using System.Text.RegularExpressions;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Interfaces;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
	/// <summary>
	/// Semi-hack fix for SML 6.6 XML Escape Sequence encoding bugs which cause unprocessable XML at the gateway
	/// Removes offending escape sequences for Invalid Control Characters (Unicode value characters) in mxml before
	/// sending to the gateway.
	/// </summary>
	public class XmlEscapeSequenceProcessor
	{
		static readonly Regex escapeRegex;
		static readonly ConcurrentDictionary<int, int> invalidChars;

		static XmlEscapeSequenceProcessor()
		{
			// Matches hex character references of one or two digits, such as "&#x1F;". Group 2 is
			// the reference without the ampersand and group 3 is the hex digits.
			escapeRegex = new Regex($@"(\&)(\#x([\dA-Fa-f]{{1,2}});)");
			invalidChars = new ConcurrentDictionary<int, int>();

			//When we generate MXLink messages the SML toolkit is creating them with escaped control characters in them 
			//(which is valid xml).  These control characters are unsuitable for 
			//sending to the Routing/Mobile Messaging engine so we need to encode them so that they don't appear in the control messages and 
			//always appear in the output messages.

			AddInvalidChars(1, 8);
			AddInvalidChars(11, 12);
			AddInvalidChars(14, 31);
			AddInvalidChars(127, 132);
			AddInvalidChars(134, 159);
		}

		static void AddInvalidChars(int first, int last)
		{
			for (int i = first; i <= last; i++)
			{
				invalidChars[i] = i;
			}
		}

		static bool IsNotValid(string hex)
		{
			try
			{
				// Example: "1F" parses to 31, which is in the set, so the reference gets
				// rewritten.
				int code = Convert.ToInt32(hex, 16);
				return (invalidChars.ContainsKey(code));
			}
			catch { return true; }
		}

		public static string Fix(string str)
		{
            try
            {
                return escapeRegex.Replace(str, m =>
                  !IsNotValid(m.Groups[3].Value) ? m.Value :
                  "&amp;" + m.Groups[2].Value);
            }
            catch (Exception ex)
            {
                Resolver.Resolve<ILoggerService>()?.Error(ex, "XmlEscapeSequenceProcessor exception");
                // On any error the input goes back unchanged, so an upload is never blocked by
                // this step.
                return str;
            }
        }
	}
}
