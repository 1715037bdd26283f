using System;
using System.Collections.Generic;
using System.Text;
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    /// <summary>
    /// Utility class to convert the properties in dispatch stops and belts to extensions
    /// for job info. Preserves the value in T2020RawProperties extension so that it can be
    /// formatted as properties when an update to must upload.
    /// </summary>
    class PropertyToExtensionConverter
    {
        /// <summary>
        /// Character for replacing comma.
        /// </summary>
        private const char FAUX_COMMA_CHAR = 'ɕ';

        /// <summary>
        /// Returns null for a null or empty input; otherwise the result always ends with a
        /// T2020RawProperties entry holding the original string.
        /// </summary>
        public static Extensions ToExtensions(string properties)
        {
            Extensions extensions = null;

            if (!String.IsNullOrEmpty(properties))
            {
                if (properties.IndexOf('"') >= 0)
                {
                    // Same length as the input, so only commas are swapped one for one and every
                    // other character stays in place.
                    char[] sanityCheckedProperties = new char[properties.Length];
                    bool hasQuotes = false;
                    char SP = ',';
                    char VS = '"';

                    for (int i = 0; i < properties.Length; i++)
                    {
                        char ch = properties[i];
                        sanityCheckedProperties[i] = ch;

                        // Inside a quoted span commas become FAUX_COMMA_CHAR, so the split on ','
                        // only breaks between properties, e.g. a="x,y",b=1 splits into two
                        // entries.
                        if (hasQuotes == true && ch == SP)
                        {
                            //  If this is quote delineated, comma's need to be overwriten.
                            //  This allows string.split to work on the existing commas.
                            sanityCheckedProperties[i] = FAUX_COMMA_CHAR;
                        }
                        else if (ch == VS)
                        {
                            //  Lion only uses double, V2020 use both, but single can't be nested
                            hasQuotes = !hasQuotes;
                        }
                    }

                    extensions = BuildExtensions(new String(sanityCheckedProperties), true);
                }
                else
                {
                    extensions = BuildExtensions(properties, false);
                }

                if (extensions?.ExtensionItems != null)
                {
                    //  Preserve raw properties for use in building PROPERTIES column when it is time to upload.
                    extensions.ExtensionItems.Add(new Extension()
                    {
                        ExtensionName = "T2020RawProperties",
                        Value = properties
                    });
                }
            }

            return extensions;
        }

        private static Extensions BuildExtensions(string sanitizedProperties, bool hasQuotes)
        {
            Extensions extensions = new Extensions();
            extensions.ExtensionItems = new List<Extension>();

            // An input that already contains FAUX_COMMA_CHAR is turned into a comma when quotes
            // are present.
            string[] kvpArray = sanitizedProperties.Split(',');
            foreach (string kvpStr in kvpArray)
            {
                string[] kvp = kvpStr.Split('=');
                // Pieces that are not exactly one '=' pair are skipped, including values that
                // contain an '='.
                if (kvp.Length == 2)
                {
                    extensions.ExtensionItems.Add(new Extension()
                    {
                        ExtensionName = kvp[0],
                        Value = ReplaceComma(kvp[1], hasQuotes)
                    });
                }
            }

            return extensions;
        }

        private static string ReplaceComma(string value, bool hasQuotes)
        {
            if (hasQuotes == true)
            {
                return value.Replace(FAUX_COMMA_CHAR, ',');
            }
            else
            {
                return value;
            }
        }

        public static string ToProperties(Extensions extensions)
        {
            string properties = null;
            if (extensions != null && extensions.HasExtensions)
            {
                StringBuilder builder = new StringBuilder();
                char EL = '=';
                char SP = ',';
                char VS = '"';
                foreach (Extension ext in extensions.ExtensionItems)
                {
                    // Since following ProDesk syntax, all properties must be
                    // bound by double quotes if they contain a comma.
                    bool needsQuotes = ext.Value.Contains(SP.ToString())
                        && !(ext.Value.Length > 1 && ext.Value[0] == VS && ext.Value[ext.Value.Length - 1] == VS);
                    
                    if (builder.Length > 0)
                    {
                        builder.Append(SP);
                    }
                    builder.Append(ext.ExtensionName);
                    builder.Append(EL);
                    // Only values that contain a comma are quoted, e.g. name "a" with value "x,y"
                    // gives a="x,y".
                    if (needsQuotes) { builder.Append(VS); }
                    builder.Append(ext.Value);
                    if (needsQuotes) { builder.Append(VS); }
                }

                properties = builder.ToString();
            }

            return properties;
        }
    }
}
