using GARVEVEX.Foundation.Core.Models;
using Newtonsoft.Json;
using SQLite;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    /// <summary>
    /// Links a split item to its source item; IsPrimary marks the main part of the split.
    /// </summary>
    public class PartialItemInfo : OwnedEntityBase
    {
        public bool IsPrimary { get; set; }

        public string SourceItemId { get; set; }

        // WARNING: Do not put a strongly typed reference back to the Items in here.
        //      Circular XML references with serialization will lead to hang on the UI.
        [XmlIgnore]
        [Ignore]
        [JsonIgnore]
        public List<Item> Siblings { get; set; }

        /// <summary>
        /// The copy starts with only the owner as sibling, and owner must not be null when info is
        /// given.
        /// </summary>
        public static PartialItemInfo CloneInfo( PartialItemInfo piInfo, Item owner )
        {
            PartialItemInfo newInfo = null;

            if(piInfo != null )
            {
                newInfo = new PartialItemInfo
                {
                    SourceItemId = piInfo.SourceItemId,
                    IsPrimary = piInfo.IsPrimary,
                    OwnerId = owner.Id
                };
                newInfo.Siblings = new List<Item>();
                newInfo.Siblings.Add( owner );
            }

            return newInfo;
        }
    }
}
