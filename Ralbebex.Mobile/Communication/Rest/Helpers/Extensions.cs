/*
 * Turns a request object into a URL query string. The object is serialized to XML, the root
 * element's attributes become key/value pairs, and those pairs are URL-encoded into "?k=v&k=v".
 * SerializeToDictionary and XmlToDictionary catch their exceptions and return null.
 */
using GARVEVEX.Foundation.Core.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Ralbebex.Mobile.Communication.Rest.Helpers
{
    public static class Extensions
    {
        /// <summary>
        /// Each key and value is URL-encoded on its own, so {"a":"1 2"} gives "?a=1+2". An empty
        /// dictionary yields just "?".
        /// </summary>
        public static string DictionaryToQueryString(this Dictionary<string, string> kv)
        {
            string[] arr = new string[kv.Count];
            var i = 0;
            foreach (var item in kv)
            {
                arr[i] = string.Format("{0}={1}", System.Net.WebUtility.UrlEncode(item.Key), System.Net.WebUtility.UrlEncode(item.Value));
                i++;
            }
            return "?" + String.Join("&", arr);
        }
        public static Dictionary<string, string> SerializeToDictionary<T>(this T request)
        {
            // Passes the compile-time type T, not the runtime type of request, to the serializer.
            return SerializeToDictionary(request, typeof(T));
        }

        public static Dictionary<string, string> SerializeToDictionary(this object request, Type type)
        {
            try
            {
                return Serializer.Serialize(type, request, null).XmlToDictionary();
            }
            catch (Exception ex)
            {
                var error = ex.Message;
                return null;
            }
        }

        public static Dictionary<string, string> XmlToDictionary(this string serializedForm)
        {
            try
            {
                var output = new Dictionary<string, string>();
                var doc = XDocument.Parse(serializedForm);

                // On an XDocument, Elements() yields only the root element, so attributes of
                // nested elements are never read.
                foreach (var element in doc.Elements())
                {
                    foreach (var attribute in element.Attributes())
                    {
                        if (string.IsNullOrEmpty(attribute?.Name?.LocalName))
                        {
                            if (string.IsNullOrEmpty(attribute?.Value))
                            {
                                continue;
                            }
                        }

                        // The first attribute with a given local name is kept and later ones are
                        // skipped, for example the same name in two namespaces.
                        if (output.ContainsKey(attribute?.Name?.LocalName))
                        {
                            continue;
                        }

                        output.Add(attribute.Name.LocalName, attribute.Value);
                    }

                }

                return output;
            }
            catch (Exception ex)
            {
                var error = ex.Message;
                return null;
            }
        }
    }
}
