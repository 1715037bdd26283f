/*
 * Merges a partial item and its siblings into one item that stands for the whole.
 * RollupPartialItems finds the primary partial and hands it to the protected constructor. The
 * constructor copies the primary with its measures and statuses, drops the partial info, and then
 * folds in each other sibling's piece counts, adjustments, partial credit, measures and status
 * through the Rollup helpers.
 */
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class SplitItem : Item
    {
        /// <summary>
        /// Returns null for a non-partial item. For a non-primary partial it also returns null,
        /// unless alwaysRollup is set and a primary is found among its siblings, including when
        /// Siblings is null.
        /// </summary>
        public static SplitItem RollupPartialItems(Item partialItem, bool alwaysRollup = false)
        {
            if (partialItem.IsPartialItem)
            {
                if (partialItem.PartialItemInfo.IsPrimary)
                {
                    return new SplitItem(partialItem);
                }
                else if (alwaysRollup)
                {
                    var primaryItem = partialItem.PartialItemInfo.Siblings?.Find(i => i.PartialItemInfo.IsPrimary);
                    if (primaryItem != null)
                    {
                        return new SplitItem(primaryItem);
                    }
                }
            }
            
            return null;
        }

        protected SplitItem(Item primaryPartialItem)
        {
            CopyItem(primaryPartialItem, 
                     primaryPartialItem.ParentJob,
                     false, // no adjustments
                     true, // measures
                     true); // statuses


            PartialItemInfo = null;

            // Siblings are read from the primary's info, not from this copy's, so clearing it
            // above does not affect the loop. The primary is skipped by reference because its
            // values were already copied. For example, pieces 4, 3 and 2 give Pcs 9.
            foreach (var sibling in primaryPartialItem.PartialItemInfo.Siblings)
            {
                if (primaryPartialItem != sibling)
                {
                    Pcs += sibling.Pcs;
                    ActualPcs += sibling.ActualPcs;
                    RemainingPcs += sibling.RemainingPcs;

                    RollupAdjustments(sibling);
                    RollupPartialCredit(sibling);
                    RollupMeasures(sibling);
                    RollupStatus(sibling);
                }
            }
        }

        /// <summary>
        /// Only non-void adjustments are cloned, and each is owned by this item's Id.
        /// </summary>
        protected void RollupAdjustments(Item sibling)
        {
            if (sibling.HasAdjustments)
            {
                foreach (var adjustment in sibling.Adjustments.AdjustmentList)
                {
                    if (!adjustment.IsVoid)
                    {
                        this.AddAdjustment(adjustment.CloneAdjustment(this.Id));
                    }
                }
            }
        }

        protected void RollupPartialCredit(Item sibling)
        {
            // The first sibling credit is cloned when none exists yet; after that, only Count is
            // added. For example, counts 2 and 3 give 5.
            if (sibling.PartialCredit != null)
            {
                if(PartialCredit == null)
                {
                    PartialCredit = Payments.ItemPartialCredit.Clone(sibling.PartialCredit);
                }
                else
                {
                    PartialCredit.Count = PartialCredit.Count + sibling.PartialCredit.Count;
                }
            }
        }


        protected void RollupMeasures(Item sibling)
        {
            // Sibling measures are merged only when the sibling has measure changes. If this item
            // has no measures, the sibling's measures are cloned for this Id instead.
            if (sibling.HasMeasureChanges)
            {
                if (this.HasMeasures)
                {
                    // iterate through the measures
                    var targetMeasureItems = this.Measures.MeasureItems;
                    var sourceMeasureItems = sibling.Measures.MeasureItems;
                    // Measures are paired by position, so the sibling's list must hold at least as
                    // many entries, in the same order.
                    int count = targetMeasureItems.Count;
                    for (int i = 0; i < count; i++)
                    {
                        RollupMeasure(targetMeasureItems[i], sourceMeasureItems[i]);
                    }
                }
                else
                {
                    this.Measures = Measures.CloneMeasures(sibling.Measures, this.Id);
                }
            }
            
        }

        protected void RollupMeasure(Measure target, Measure source)
        {
            // A missing sibling value leaves the target unchanged, and a missing target value
            // takes the sibling's. Otherwise the two are added, so 5 and 2 give 7.
            if (source.ActualValue.HasValue)
            {
                if (!target.ActualValue.HasValue)
                {
                    target.ActualValue = source.ActualValue;
                }
                else
                {
                    target.ActualValue = target.ActualValue + source.ActualValue;
                }
            }

            // Roll up adjustments 
            if (source.HasAdjustments)
            {
                foreach (var adjustment in source.Adjustments.AdjustmentList)
                {
                    if (!adjustment.IsVoid)
                    {
                        target.AddAdjustment(adjustment.CloneAdjustment(this.Id));
                    }
                }
            }
        }

        protected void RollupStatus(Item sibling)
        {
            // Once PENDING is set, it never changes. A pending sibling sets PENDING, an exception
            // sibling sets EXCEPTION, and any other status leaves the current one. For example,
            // EXCEPTION followed by PENDING ends as PENDING.
            if(Status != RoutingStatus.PENDING)
            {
                if(sibling.Status == RoutingStatus.PENDING)
                {
                    Status = RoutingStatus.PENDING;
                }
                else if(sibling.Status == RoutingStatus.EXCEPTION)
                {
                    Status = RoutingStatus.EXCEPTION;
                }
            }
        }
    }
}
