/*
 * Resolves property-extractor placeholders inside markdown hyperlinks of the form [title](link)
 * against the currently selected stop, then hands the result to the base hyperlink parser.
 * ExtractProperty processes the title and then the link of each match. Each one either gets the
 * looked-up value substituted, or its whole link collapses to plain title text when the lookup
 * came back empty.
 */
using System.Text.RegularExpressions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Scripts;

namespace Ralbebex.Mobile.Routing.Helpers
{
    public class PropExtHyperlinkMarkdownParser : HyperlinkMarkdownParser
    {

        /// <summary>
        /// Aliases the base parser's group names, which PropertyRegex uses for the title and link
        /// captures.
        /// </summary>
        public static string TitleGroup
        {
            get
            {
                return HyperlinkMarkdownParser.Group2;
            }
        }

        public static string ValueGroup
        {
            get
            {
                return HyperlinkMarkdownParser.Group4;
            }
        }

        // Hyperlink markdown with Property extractor value inserted e.g. [my description](tel:[@stop.phone])
        // Group2 = title = my description
        // Group4 = link = tel:[@stop.phone] not resolved
        public static readonly Regex PropertyRegex = new Regex(@"\[(?<" + HyperlinkMarkdownParser.Group2 + @">.*?)\]\((?<" + HyperlinkMarkdownParser.Group4 + @">.*?)\)");

        public static string ExtractProperty(string toParse)
        {
            if (!string.IsNullOrEmpty(toParse))
            {
                // Matches are taken from the input once. Later replacements change toParse, but
                // these matches still carry the original group text.
                MatchCollection matchCollection = PropertyRegex.Matches(toParse);
                if (matchCollection.Count > 0)
                {
                    foreach (Match match in matchCollection)
                    {
                        toParse = ReplacePropertyInString(match, Group2, toParse);
                        toParse = ReplacePropertyInString(match, Group4, toParse);
                    }
                }
            }
            return toParse;
        }

        private static string ReplacePropertyInString(Match match, string group, string text)
        {
            string found = match.Groups[group].Value;
            // The tel: prefix is dropped only from the lookup key. The text keeps it, so a later
            // replacement swaps only the part after it.
            if (found.Contains("tel:"))
            {
                found = found.Replace("tel:", "");
            }

            IRoute route = Resolver.Resolve<IRoute>();
            PropertyExtractor propExt = Resolver.Resolve<PropertyExtractor>();
            string notAppStr = Resolver.Resolve<ILocalizationService>().GetString("Common_NotApplicable");

            // The lookup runs for every group, but its result is used only when the key starts
            // with @ or =@.
            string propValue = propExt.GetValue(route.SelectedStop, found);
            if (found.StartsWith("@") || found.StartsWith("=@"))
            {
                // An empty value collapses the link for either group. The not-applicable text
                // collapses it only for the link group, so a title can still show that text.
                if (string.IsNullOrEmpty(propValue) || (propValue.Equals(notAppStr) && group == HyperlinkMarkdownParser.Group4))
                {
                    // If the lookup came back empty but this is a hyperlink, we can't call this a link.
                    // So we will replace the hyperlink with just the title/description.
                    MatchCollection matchCollection = PropertyRegex.Matches(text);
                    foreach (Match current in matchCollection)
                    {
                        // The provided text contained this hyperlink so just replace
                        // the entire hyperlink with the title/description.
                        if (current.Groups[HyperlinkMarkdownParser.Group4].Value == match.Groups[HyperlinkMarkdownParser.Group4].Value)
                        {
                            text = text.Replace(current.Value, current.Groups[HyperlinkMarkdownParser.Group2].Value);
                            break;
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(propValue))
                {
                    // string.Replace swaps every occurrence of the key in the whole text, not only
                    // inside this group.
                    text = text.Replace(found, propValue);
                }
            }

            return text;
        }

        public static HyperlinkInfo ParseHyperlink(string toParse)
        {
            string update = toParse;

            // Empty input yields a HyperlinkInfo built with false, without any lookups.
            if (string.IsNullOrEmpty(update))
            {
                return new HyperlinkInfo(false);
            }

            update = ExtractProperty(update);
            return HyperlinkMarkdownParser.Match(update, true);
        }
    }
}
