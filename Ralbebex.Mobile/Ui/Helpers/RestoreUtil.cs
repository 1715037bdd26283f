/*
 * Returns stops, jobs and items to their unstarted state and deletes the data recorded while
 * servicing them. RestoreStop starts the cascade through RestoreJobs and RestoreItems. RestoreJob
 * and RestoreItems reset status, times and measures, and delete field-data values, adjustments,
 * GS1 barcodes and form instances. Changes are persisted through DbService. Some added jobs are
 * removed outright instead of restored. Restoring an item also resets its parent job when that job
 * has moved past PENDING or BEGIN.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Communication.Rest;
using Ralbebex.Mobile.Persistence.FieldData.Entities;
using Ralbebex.Mobile.Persistence.Interfaces;
using Ralbebex.Mobile.Routing;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Xrs;
using Unity;
using Ralbebex.Mobile.Persistence.FieldData.Utils;
using Ralbebex.Mobile.Routing.Helpers;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class RestoreUtil : ServiceUtil
    {
        public IDatabaseService DbService { get; set; }

        public RestoreUtil(IUnityContainer container) : base(container)
        {
            DbService = Container.Resolve<IDatabaseService>();
        }

        #region Restore
        /// <summary>
        /// Revisit stops keep their jobs and items as they are; only the stop's field data,
        /// customer signature and payment data are cleared. Only a pallet broken on this stop gets
        /// its BrokenDateTime reset to the default DateTime.
        /// </summary>
        public void RestoreStop(Stop stop, bool restoreAllItems = true, bool removeAddedItems = false)
        {
            if (!stop.IsRevisit)
            {
                RestoreJobs(stop.Jobs, restoreAllItems, removeAddedItems);

                RestoreItems(stop.PalletSurrogates?.Cast<Item>(), removeAddedItems);

                stop.PalletSurrogates?.ForEach((ps) =>
                {
                    if (ps.Pallet.BrokenOnStopId == stop.Id)
                    {
                        ps.Pallet.BrokenDateTime = new System.DateTime();
                    }
                });
            }

            RemoveFdValues(stop.Id);

            Container.Resolve<ICustomerSignatureService>().ClearCustomerSignature(stop.Id);

            Routing.ClearStopPaymentData(stop);
        }

        public void RestoreJobs(IEnumerable<Job> jobs, bool restoreAllItems = true, bool removeAddedItems = false)
        {
            if (jobs == null)
            {
                return;
            }

            // Iterates a copy because RemoveJob removes the job from its stop's Jobs list, which
            // may be the very sequence passed in.
            jobs.ToList().ForEach((job) =>
            {
                // Because && binds before ||, a job is removed when it was added to a stop that
                // was not itself added, or when it is a reconcile job on the final depot. An added
                // job on an added stop is restored instead.
                if (!job.ParentStop.IsAdded && job.Added || job.IsReconcileJob && job.ParentStop.IsFinalDepot)
                {
                    RemoveJob(job);
                }
                else
                {
                    RestoreJob(job, restoreAllItems, removeAddedItems);
                }
            });
        }

        public void RestoreJob(Job job, bool restoreAllItems = true, bool removeAddedItems = false)
        {
            if (job == null)
            {
                return;
            }

            job.Status = RoutingStatus.PENDING;
            job.BeginTime = new DateTime();
            
            if (job.HasMeasures)
            {
                RestoreMeasures(job.Measures.MeasureItems);
            }

            // RestoreItems passes restoreAllItems false when it resets a parent job, so it does
            // not recurse back into the items. Added items are deleted from the database before
            // RemoveAll drops them from the list, because afterwards they can no longer be
            // reached.
            if (job.HasItems && restoreAllItems)
            {
                if (removeAddedItems)
                {
                    job.Items.Where((i) => i.IsAdded).ForEach((i) => DbService.Delete(i));
                    job.Items.RemoveAll((i) => i.IsAdded);
                }

                RestoreItems(job.Items);
            }

            RemoveFdValues(job.Id);

            FDFormInstanceUtil.DeleteFormInstance(job);

            DbService.Update(job);
        }

        public string RestoreJobMessage(Job job) => job.Added ? Localization.Format("Restore_RemoveJobMesasge", job.JobId) : Localization.Format("Restore_JobMessage", job.JobId);

        public string RestoreJobsMessage(int jobsCount) => Localization.Format("Restore_JobsMessage", jobsCount);

        /// <summary>
        /// Added items fall back from ItemName to ItemKey. Other items fall back to the
        /// ItemTierModel main text when ItemName is blank or whitespace.
        /// </summary>
        public string RestoreItemMessage(Item item) => item.IsAdded 
            ? Localization.Format("Restore_RemoveItemMessage", string.IsNullOrWhiteSpace(item.ItemName) ? item.ItemKey : item.ItemName) 
            : Localization.Format("Restore_ItemMessage", string.IsNullOrWhiteSpace(item.ItemName) ? new ItemTierModel(item).MainText : item.ItemName);

        public string RestoreItemsMessage(int itemsCount) => Localization.Format("Restore_ItemsMessage", itemsCount);

        public void RestoreItems(IEnumerable<Item> items, bool removeAddedItems = false)
        {
            if (items == null || !items.Any())
            {
                return;
            }

            items.ForEach((item) =>
            {
                // With removeAddedItems set, only pallet surrogates are reset. Other items keep
                // their state but are still written back by InsertOrReplaceAll below.
                if (!removeAddedItems || item is PalletSurrogate)
                {
                    // Items closed during the job or during depart reconcile keep their state.
                    if (item.Status != RoutingStatus.ClosedDuringJob && item.ClosedDuringDepartReconcile == false)
                    {
                        if (item is PalletSurrogate ps)
                        {
                            // A pallet's own items are restored with removeAddedItems false, so
                            // every one of them is eligible.
                            RestoreItems(ps.Items);
                        }

                        item.Status = RoutingStatus.PENDING;
                        item.IsScanned = false;
                        item.ServiceTime = new DateTime();
                        item.FieldDataCollected = false;

                        if (item.HasMeasures)
                        {
                            RestoreMeasures(item.Measures.MeasureItems);
                        }

                        RemoveAdjustments(item);
                        RemoveFdValues(item.Id);
                        RemoveGS1Barcodes(item);

                        // Passing restoreAllItems false resets the job's own status, measures and
                        // field data without re-entering RestoreItems.
                        if (item.ParentJob != null && item.ParentJob.Status != RoutingStatus.PENDING && item.ParentJob.Status != RoutingStatus.BEGIN)
                        {
                            RestoreJob(item.ParentJob, false, false);
                        }

                        FDFormInstanceUtil.DeleteFormInstance(item);
                    }
                }
            });

            DbService.InsertOrReplaceAll(items);
        }

        private void RemoveGS1Barcodes(Item item)
        {
            if (item.GS1Barcodes?.HasGS1Barcodes ?? false)
            {
                item.GS1Barcodes.GS1BarcodeList.ForEach((gs1) =>
                {
                    DbService.Delete(gs1);
                });
            }

            // The list is set to null whenever the barcode container exists, even if it held no
            // barcodes.
            if (item.GS1Barcodes != null)
            {
                item.GS1Barcodes.GS1BarcodeList = null;
            }
        }
        #endregion Restore

        #region Remove
        public void RemoveItem(Item item)
        {
            Job job = item.ParentJob;
            if (job != null)
            {
                job.Items.Remove(item);

                // In 2020 mode, a job left with no items gets an empty item through a
                // T2020EmptyJobUtil built up by the container.
                if (Config.Is2020Mode && job.IsEmpty)
                {
                    Container.BuildUp(new T2020EmptyJobUtil()).AddEmptyItem(job);
                }
            }

            FDFormInstanceUtil.DeleteFormInstance(item);

            DbService.Delete(item);
        }

        public void RemoveJob(Job job)
        {
            // Unlike RestoreJob, this deletes the item rows, form instance and job row but leaves
            // the job's field-data values in place.
            job.ParentStop.Jobs.Remove(job);

            if (job.HasItems)
            {
                job.Items.ForEach((i) => DbService.Delete(i));
            }

            FDFormInstanceUtil.DeleteFormInstance(job);

            DbService.Delete(job);
        }

        /// <summary>
        /// Every measure's ActualValue is cleared, and the whole list is written back in one call.
        /// </summary>
        private void RestoreMeasures(List<Measure> measures)
        {
            if (measures == null || !measures.Any())
            {
                return;
            }

            measures.ForEach((m) =>
            {
                m.ActualValue = null;
            });

            DbService.InsertOrReplaceAll(measures);
        }

        private void RemoveFdValues(string ownerId)
        {
            // Field-data values are keyed by the owner's id, so the same query serves stops, jobs
            // and items.
            var fdVals = DbService.Query<FieldDataValue>("select * from FD_Value where OwnerId=?", ownerId);

            if (fdVals != null && fdVals.Any())
            {
                fdVals.ForEach((v) =>
                {
                    DbService.Delete(v);
                });
            }
        }

        private void RemoveAdjustments(Item item)
        {
            // Piece counts are reset even when there are no adjustments. For example, Pcs 10,
            // RemainingPcs 4 and ActualPcs 6 end as RemainingPcs 10 and ActualPcs 0.
            item.RemainingPcs = item.Pcs;
            item.ActualPcs = 0;

            if (!item.HasAdjustments)
            {
                return;
            }

            item.Adjustments.AdjustmentList.ForEach((a) =>
            {
                DbService.Delete(a);
            });

            item.Adjustments = new Adjustments();
        }
        #endregion Remove
    }
}
