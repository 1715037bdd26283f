/*
 * Wrapper for repeated VerifyItem elements, with a cloning helper and a step that passes an owner
 * id to each item.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class VerifyItems
    {
        [XmlElement("VerifyItem", Form = XmlSchemaForm.Unqualified)]
        public List<VerifyItem> VerifyItemList { get; set; }


        public bool HasVerifyItems => VerifyItemList != null && VerifyItemList.Any();

        /// <summary>
        /// Returns null, not an empty collection, when the source is null or has no items. Each
        /// cloned item is then bound to ownerId through InitializeDbIds.
        /// </summary>
        internal static VerifyItems CloneVerifyItems(VerifyItems src, string ownerId)
        {
            VerifyItems validationItems = null;
            if (src != null && src.HasVerifyItems)
            {
                validationItems = new VerifyItems()
                {
                    VerifyItemList = src.VerifyItemList.Select(vi =>
                    {
                        VerifyItem vItem = vi.Clone();
                        vItem.InitializeDbIds(ownerId);
                        return vItem;
                    })
                    .ToList()
                };
            }
            return validationItems;
        }

        /// <summary>
        /// Does nothing when the list is null or empty; otherwise passes ownerId to each item.
        /// </summary>
        internal void InitializaDbIds(string ownerId)
        {
            if (HasVerifyItems)
                VerifyItemList.ForEach(obj => obj.InitializeDbIds(ownerId));
        }
    }
}
