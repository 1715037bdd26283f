using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using GARVEVEX.Foundation.Core.Models;

namespace GARVEVEX.Foundation.Core.Utils
{
    /// <summary>
    /// Finds markdown links "[title](link)" in text: the text shows the title, and the title's
    /// place carries the link.
    /// </summary>
    public class HyperlinkMarkdownParser
    {
        public const string Group2 = "title";
        public const string Group4 = "link";

        private static readonly Regex LinkRegex = new Regex(@"\[(?<" + Group2 + @">[^\]]*)\]\((?<" + Group4 + @">[^)]*)\)");
        private static readonly Regex LineBreakRegex = new Regex(@"<\s*br\s*/?\s*>|<\s*/\s*p\s*>", RegexOptions.IgnoreCase);
        private static readonly Regex TagRegex = new Regex(@"<[^>]+>");

        public static HyperlinkInfo ParseHyperlink(string text)
        {
            return string.IsNullOrEmpty(text) ? new HyperlinkInfo(false) : Match(text, true);
        }

        /// <summary>
        /// With formatHtml the text is first reduced from HTML to plain text.
        /// </summary>
        public static HyperlinkInfo Match(string text, bool formatHtml)
        {
            if (formatHtml)
                text = FormatHTMLToText(text);

            var info = new HyperlinkInfo();
            var context = new StringBuilder();
            var last = 0;
            foreach (Match match in LinkRegex.Matches(text))
            {
                context.Append(text, last, match.Index - last);
                var title = match.Groups[Group2].Value;
                info.AddSpan(match.Groups[Group4].Value, context.Length, title.Length);
                context.Append(title);
                last = match.Index + match.Length;
            }
            context.Append(text, last, text.Length - last);

            info.IsHyperlink = info.UriList.Count > 0;
            info.Context = context.ToString();
            return info;
        }

        /// <summary>
        /// Line breaks and paragraph ends become new lines, other tags are dropped and entities
        /// decoded.
        /// </summary>
        public static string FormatHTMLToText(string html)
        {
            if (string.IsNullOrEmpty(html))
                return html;

            var text = LineBreakRegex.Replace(html, "\n");
            return WebUtility.HtmlDecode(TagRegex.Replace(text, string.Empty));
        }
    }
}
