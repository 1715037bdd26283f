/*
 * Wraps the XML list of Extension elements and looks values up by name in three ways, each
 * returning the first hit. The indexer matches exactly, GetByName ignores case, and GetByNameRegex
 * tests a pattern. Items can take an owner id through their base-class initializer, and a static
 * helper copies the set onto a new owner.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class Extensions
    {
        [XmlElement("Extension", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<Extension> ExtensionItems { get; set; }

        /// <summary>
        /// Exact, case-sensitive name match; null when no item has that name.
        /// </summary>
        public string this[string name]
        {
            get
            {
                return this.ExtensionItems.FirstOrDefault(e => e.ExtensionName == name)?.Value;
            }
        }

        public void IntializeItems(string ownerId)
        {
            this.ExtensionItems.ForEach(ext => ext.InitializeDbIds(ownerId));
        }

        	public bool HasExtensions
			{
				get
				{
                    return this.ExtensionItems != null && this.ExtensionItems.Any();
				}
			}

        public Extension GetByName(string extensionName)
        {
            // Case-insensitive match; null when the list is null or nothing matches.
            return this.ExtensionItems?.FirstOrDefault(ei => string.Compare(ei.ExtensionName, extensionName, true) == 0);
        }

        public Extension GetByNameRegex(Regex regex)
        {
            return this.ExtensionItems?.FirstOrDefault(ei => regex.IsMatch(ei.ExtensionName));
        }

        /// <summary>
        /// Returns null rather than an empty set when the source is null or has no items; copies
        /// only name and value, under the given owner id.
        /// </summary>
        public static Extensions CloneExtensions(Extensions src, string ownerId)
        {
            Extensions result = null;
            if (src != null && src.HasExtensions)
            {
                result = new Extensions();
                result.ExtensionItems = new List<Extension>();
                src.ExtensionItems.ForEach( ex =>
                {
                    var newEx = new Extension()
                    {
                        ExtensionName = ex.ExtensionName,
                        OwnerId = ownerId,
                        Value = ex.Value
                    };
                    result.ExtensionItems.Add(newEx);
                });
            }
            return result;
        }
    }
}
