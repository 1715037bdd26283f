/*
 * Keeps a list of Adjustment records, serialized as repeated unqualified Adjustment elements. Each
 * record has an integer value, reason and disposition ids, a note and a void flag. The container
 * creates its list on the first Add and passes an owner id to every record in InitializeDbIds.
 * Cloning copies each record under a new owner. The void flag is not written to XML, and
 * GetActiveAdjustments leaves voided records out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Models;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class Adjustments
    {
        /// <summary>
        /// All adjustments for this job or item
        /// </summary>
        [XmlElement("Adjustment", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<Adjustment> AdjustmentList { get; set; }

        /// <summary>
        /// Check if this job has adjustments
        /// </summary>
        public bool HasAdjustments { get { return AdjustmentList != null && AdjustmentList.Any(); } }

        /// <summary>
        /// Initialize adjustments dbIds
        /// </summary>
        /// <param name="ownerId"></param>
        public void InitializeDbIds(string ownerId)
        {
            if (HasAdjustments)
            {
                AdjustmentList.ForEach(a => a.InitializeDbIds(ownerId));
            }
        }

        /// <summary>
        /// Add an adjustment
        /// </summary>
        /// <param name="adjustment"></param>
        public void Add(Adjustment adjustment)
        {
            if (AdjustmentList == null)
            {
                AdjustmentList = new List<Adjustment>();
            }
            AdjustmentList.Add(adjustment);
        }

        /// <summary>
        /// Clone a new Adjustments from source
        /// </summary>
        /// <param name="src"></param>
        /// <param name="ownerItemId"></param>
        /// <param name="isVoid"></param>
        /// <returns></returns>
        public static Adjustments CloneAdjustments(Adjustments src, string ownerItemId, bool isVoid = false)
        {
            Adjustments newAdjs = null;
            // A null or empty source yields null rather than an empty container.
            if (src != null && src.HasAdjustments)
            {
                newAdjs = new Adjustments();
                newAdjs.AdjustmentList = new List<Adjustment>();
                src.AdjustmentList.ForEach(adj =>
                {
                    var nAdj = adj.CloneAdjustment(ownerItemId);
                    // Overwrites the flag that CloneAdjustment copied. With the default false,
                    // every clone is active even if its source was voided; passing true voids the
                    // whole copy.
                    nAdj.IsVoid = isVoid;
                    newAdjs.AdjustmentList.Add(nAdj);
                });
            }
            return newAdjs;
        }

        /// <summary>
        /// Gets non-void adjustments
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Adjustment> GetActiveAdjustments()
        {
            // Null when no list exists; otherwise a deferred filter, so it reflects changes made
            // to the list before it is enumerated.
            return AdjustmentList?.Where(adj => adj.IsVoid == false);
        }
    }

    /// <summary>
    /// Deliver/item adjustment
    /// </summary>
    public class Adjustment : OwnedEntityBase, IComparable
    {
        //Empty constructor for deserialization
        public Adjustment() { }

        public Adjustment(string ownerId)
        {
            // A null owner leaves the ids unset, the same as the parameterless constructor the
            // serializer uses.
            if (ownerId != null)
            {
                InitializeDbIds(ownerId);
            }
        }

        [XmlAttribute(DataType = "int")]
        public int Value { get; set; }
        [XmlAttribute]
        public string ReasonId { get; set; }
        [XmlAttribute]
        public string ReasonNote { get; set; }
        [XmlAttribute]
        public string DispositionId { get; set; }

        /// <summary>
        /// Not serialized, so an adjustment read from XML starts out not voided.
        /// </summary>
        [XmlIgnore]
        public bool IsVoid { get; set; }

        /// <summary>
        /// Copies every data field including IsVoid, then assigns ids for the new owner instead of
        /// sharing the source's ids.
        /// </summary>
        public Adjustment CloneAdjustment(string ownerItemId)
        {
            var adj = new Adjustment() { Value = Value, ReasonId = ReasonId, ReasonNote = ReasonNote, DispositionId = DispositionId, IsVoid = IsVoid };
            adj.InitializeDbIds(ownerItemId);
            return adj;
        }

        /// <summary>
        /// Orders by Value, then ReasonId, ReasonNote and DispositionId using culture-sensitive
        /// String.Compare, where null sorts before any string. Non-void sorts before void last.
        /// Anything that is not an Adjustment, null included, throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            Adjustment adj = obj as Adjustment;
            if (adj != null)
            {
                var result = Value.CompareTo(adj.Value);
                if (result == 0) result = String.Compare(ReasonId, adj.ReasonId);
                if (result == 0) result = String.Compare(ReasonNote, adj.ReasonNote);
                if (result == 0) result = String.Compare(DispositionId, adj.DispositionId);
                if (result == 0) result = IsVoid.CompareTo(adj.IsVoid);
                return result;
            }
            throw new ArgumentException("Adjustment can't be compared to other objects");
        }
    }
}
