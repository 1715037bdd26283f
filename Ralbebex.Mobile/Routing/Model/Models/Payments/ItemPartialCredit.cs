/*
 * Partial credit for an item: how many units are credited, a reason id and a free-text note, all
 * stored as XML attributes.
 */
using GARVEVEX.Foundation.Core.Models;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
    public class ItemPartialCredit : OwnedEntityBase
    {
        #region XmlAttributes
        [XmlAttribute]
        public int Count { get; set; }
        [XmlAttribute]
        public string ReasonId { get; set; }
        [XmlAttribute]
        public string ReasonNote { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns null for null input; otherwise a new object that copies only Count, ReasonId and
        /// ReasonNote.
        /// </summary>
        public static ItemPartialCredit Clone(ItemPartialCredit src)
        {
            ItemPartialCredit itemPartialCredit = null;
            if (src != null)
            {
                itemPartialCredit = new ItemPartialCredit()
                {
                    Count = src.Count,
                    ReasonId = src.ReasonId,
                    ReasonNote = src.ReasonNote
                };
            }
            return itemPartialCredit;
        }
        #endregion
    }
}
