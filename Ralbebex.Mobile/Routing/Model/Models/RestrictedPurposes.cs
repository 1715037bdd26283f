/*
 * Wraps the restricted purposes read from repeated unqualified Purpose elements. It reports
 * whether any exist, stamps every entry with ids for an owner, and builds a detached copy for a
 * new owner.
 */
using Ralbebex.Mobile.Routing.Model.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models
{
 
    public class RestrictedPurposes
    {
        [XmlElement("Purpose",Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public  List<RestrictedPurpose> Purposes { get; set; }

        /// <summary>
        /// False both when the list is null and when it is empty, so callers need no separate null
        /// check.
        /// </summary>
        public bool HasRestrictedPurposes
        {
            get { return Purposes != null && Purposes.Any(); }
        }

        public void InitializeDbIds(string ownerId)
        {
            if (HasRestrictedPurposes)
            {
                Purposes.ForEach((obj) =>
                {
                    obj.InitializeDbIds(ownerId);
                });
            }
        }

        /// <summary>
        /// Returns null when src is null or has no purposes. Otherwise only Key and PurposeId are
        /// copied into new entries, so no ids come from the source, and then ids based on ownerId
        /// are assigned to the copies.
        /// </summary>
        public static RestrictedPurposes CloneRestrictedPurposes(RestrictedPurposes src, string ownerId)
        {
            RestrictedPurposes cloned = null;

            if (src != null && src.HasRestrictedPurposes)
            {
                cloned = new RestrictedPurposes();
                cloned.Purposes = new List<RestrictedPurpose>();

                src.Purposes.ForEach((p) =>
                {
                    RestrictedPurpose rp = new RestrictedPurpose
                    {
                        Key = p.Key,
                        PurposeId = p.PurposeId
                    };
                    cloned.Purposes.Add(rp);
                });

                cloned.InitializeDbIds(ownerId);
            }

            return cloned;
        }
    }
}
