/*
 * A verification entry with an id, value, key and piece count, all as XML attributes. Clone copies
 * only those four, so the caller must set the owner link, as VerifyItems does.
 */
using GARVEVEX.Foundation.Core.Models;
using System.Xml.Serialization;
using SQLite;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class VerifyItem : OwnedEntityBase
    {
        #region XmlAttributes

        [XmlAttribute("Id")] public string VerifyItemId { get; set; }
        [XmlAttribute] public string Value { get; set; }
        [XmlAttribute] public string Key { get; set; }

        [XmlAttribute] public int Pcs { get; set; }

        #endregion

        public VerifyItem Clone()
        {
            return new VerifyItem()
            {
                VerifyItemId = VerifyItemId,
                Value = Value,
                Key = Key,
                Pcs = Pcs
            };
        }
    }
}
