/*
 * Persists a received route and everything nested under it through the injected DbService.
 * SaveRoute writes the route, its measure configuration, extensions and crew, then the serviced
 * trip, its navigation properties and pallets, and finally each stop through SaveStop, which
 * descends into jobs, items and their children. Child records that belong to an owner get their
 * OwnerId copied from the owner's Id just before writing (UpsertObj, UpsertList,
 * ScrapePalletData), so each owner's Id must already be set when the save runs. Payment records
 * are written only when Config.PaymentEnabled is true. Null or empty lists are skipped by the
 * helper methods.
 */
using System;
using System.Linq;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using Unity;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Persistence.Routing.Services;
using System.Collections.Generic;
using Ralbebex.Mobile.Routing.Model.Models.Payments;
using Ralbebex.Mobile.Routing.Model.Enums;

namespace Ralbebex.Mobile.Routing.Helpers
{
    /// <summary>
    /// Helper class which is responsible for writing a route to db 
    /// </summary>
    public class RouteDbWriter
    {
        [Dependency]
        public IConfiguration Config { get; set; }

        [Dependency]
        public ILoggerService Logger { get; set; }

        ///<summary>Database access; injected</summary>
        [Dependency]
        public IRoutingDatabaseService DbService { get; set; }

        /// <summary>
        /// Save received route to DB
        /// </summary>
        /// <param name="route"></param>
        public void SaveRoute(Route route)
        {
            // A null route is ignored silently: nothing is logged and no exception is raised.
            if (route == null)
            {
                return;
            }

            Logger.Information("Start saving {route} to DB", route);

            // Any exception from the writes below is logged and rethrown; nothing in this method
            // undoes writes that completed before the failure.
            try                
            {
                // Only the route and its trip go through DbService.Insert; every nested record
                // saved on this path goes through InsertOrReplace or InsertOrReplaceAll.
                DbService.Insert(route);

                if (route.HasMeasureConfiguration)
                {
                    // These three calls go straight to DbService and bypass the null/empty guard
                    // of the private InsertOrReplaceAll helper, so they depend on the Has... flags
                    // being accurate.
                    DbService.InsertOrReplaceAll(route.MeasureConfiguration.MeasureConfigurationItems);
                }

                if (route.HasExtensions)
                {
                    DbService.InsertOrReplaceAll(route.Extensions.ExtensionItems);
                }

                if (route.HasCrew)
                {
                    DbService.InsertOrReplaceAll(route.Crew);
                }

                // The trip is optional; without one only the route, its configuration, extensions
                // and crew are stored.
                Trip trip = route.ServicedTrip;

                if (trip != null)
                {
                    DbService.Insert(trip);

                    if (trip.RouteNavigationProperties != null)
                    {
                        DbService.InsertOrReplace(trip.RouteNavigationProperties);
                    }

                    // SavePallets checks for null pallets itself, so no guard is needed here.
                    SavePallets(trip.Pallets);

                    if (trip.HasStops)
                    {
                        // Stops are saved one at a time in list order; each SaveStop call writes
                        // the stop together with all of its jobs and items.
                        trip.Stops.ForEach(stop =>
                        {
                            this.SaveStop(stop);
                        });
                    }
                }

                Logger.Information("Route saved in DB");
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failed to save route");
                throw;
            }
        }

        /// <summary>
        /// Flattens the pallet tree into three lists, stamping each pallet item and pallet barcode
        /// with its pallet's Id as OwnerId, then writes each list with one batch call. When pallets
        /// is null or has none, nothing is written.
        /// </summary>
        public void SavePallets(Pallets pallets)
        {
            if (pallets != null && pallets.HasPallets)
            {
                //Scrape pallet data into unique lists
                List<Barcode> barcodes = new List<Barcode>();
                List<Pallet> palletsList = new List<Pallet>();
                List<PalletItem> palletItems = new List<PalletItem>();
                // The three lists are filled in place by ScrapePalletData.
                this.ScrapePalletData(pallets, palletsList, palletItems, barcodes);

                //Save unique lists
                InsertOrReplaceAll<Barcode>(barcodes);
                InsertOrReplaceAll<Pallet>(palletsList);
                InsertOrReplaceAll<PalletItem>(palletItems);
            }
        }

        /// <summary>
        /// The stop must not be null, because stop.Signee is read without a null check. With
        /// removeSignee set, the signee row is deleted and stop.Signee cleared before the stop is
        /// written, so the stored stop no longer carries it. The stop itself is written whether or
        /// not it has a signee.
        /// </summary>
        public void SaveSignee(Stop stop, bool removeSignee = false)
        {
            if (stop.Signee != null)
            {
                if (removeSignee)
                {
                    DeleteSignee(stop);
                }
                else
                {
                    DbService.InsertOrReplace(stop.Signee);
                }
            }
            DbService.InsertOrReplace(stop);
        }

        public void DeleteSignee(Stop stop)
        {

            // A null stop or signee makes this a no-op. Clearing the reference after deleting
            // keeps a later SaveStop or SaveSignee call from writing the signee again.
            if (stop?.Signee != null)
            {
                DbService.Delete(stop.Signee);
                stop.Signee = null;
            }
        }

        /// <summary>
        /// Writes the stop's own children first, then its payment data and pallet surrogates, then
        /// the stop row, and only then its jobs, each job's children, and each item's children. The
        /// stop-level and job-level collections are written as they are; OwnerId is set here only
        /// for payment records and for a job's Contact and CustomerLocation.
        /// </summary>
        public void SaveStop(Stop stop)
        {
            if (stop.StopNavigationProperties != null)
            {
                DbService.InsertOrReplace(stop.StopNavigationProperties);
            }

            //Save only unique lists - IE only master data
            if (stop.HasExtensions)
            {
                InsertOrReplaceAll<Extension>(stop.Extensions.ExtensionItems);
            }

            if (stop.HasMeasures)
            {
                InsertOrReplaceAll<Measure>(stop.Measures.MeasureItems);
            }

            if (stop.HasContacts)
            {
                InsertOrReplaceAll<Contact>(stop.Contacts.ContactList);
            }

            if (stop.Signee != null)
            {
                DbService.InsertOrReplace(stop.Signee);
            }

            if (stop.HasRestrictedPurposes)
            {
                InsertOrReplaceAll<RestrictedPurpose>(stop.RestrictedPurposes.Purposes);
            }

            if (stop.HasNotifications)
            {
                InsertOrReplaceAll<Ralbebex.Mobile.Routing.Model.Models.Notification>(stop.Notifications.NotificationItems);

                if (stop.HasNotificationEmails)
                {
                    InsertOrReplaceAll<EmailId>(stop.Notifications.Emails.EmailIds);
                }
                if (stop.HasNotificationPhones)
                {
                    InsertOrReplaceAll<PhoneId>(stop.Notifications.Phones.PhoneIds);
                }
                if (stop.HasNotificationTexts)
                {
                    InsertOrReplaceAll<TextId>(stop.Notifications.Texts.TextIds);
                }
            }

            // Payment records receive stop.Id as OwnerId, so the stop's Id must be assigned before
            // this call.
            this.SaveStopPaymentData(stop);

            this.SaveStopPalletSurrogates(stop);

            // The stop row is written after its child collections and before its jobs.
            DbService.InsertOrReplace(stop);

            if (stop.HasJobs)
            {
                // The whole job list is written in one batch before any job's children.
                InsertOrReplaceAll<Job>(stop.Jobs);

                stop.Jobs.ForEach(job =>
                {
                    //Job data which is unique to the Job table
                    if (job.HasDependencies)
                    {
                        InsertOrReplaceAll<RouteDependency>(job.Dependencies);
                    }

                    if (job.HasExtensions)
                    {
                        InsertOrReplaceAll<Extension>(job.Extensions.ExtensionItems);
                    }

                    if (job.HasMeasures)
                    {
                        InsertOrReplaceAll<Measure>(job.Measures.MeasureItems);
                    }

                    if (job.Contact != null)
                    {
                        // UpsertObj stamps job.Id onto the contact and the location as OwnerId
                        // before writing them.
                        this.UpsertObj(job, job.Contact);
                    }

                    if (job.CustomerLocation != null)
                    {
                        this.UpsertObj(job, job.CustomerLocation);
                    }

                    if (job.HasVerifyItems)
                    {
                        InsertOrReplaceAll<VerifyItem>(job.VerifyItems.VerifyItemList);
                    }

                    this.SaveJobPaymentData(job);

                    //Job data which is NOT unique to the Job table
                    if (job.HasItems)
                    {
                        // Items are written as a batch first; each item's children follow in the
                        // loop below.
                        InsertOrReplaceAll<Item>(job.Items);

                        job.Items.ForEach(i =>
                        {
                            if (i.HasExtensions)
                            {
                                InsertOrReplaceAll<Extension>(i.Extensions.ExtensionItems);
                            }

                            if (i.HasAdjustments)
                            {
                                InsertOrReplaceAll<Adjustment>(i.Adjustments.AdjustmentList);
                            }

                            if (i.HasBarcodes)
                            {
                                InsertOrReplaceAll<Barcode>(i.Barcodes.BarcodeList);
                            }

                            if (i.HasGS1Barcodes)
                            {
                                InsertOrReplaceAll<GS1Barcode>(i.GS1Barcodes.GS1BarcodeList);
                            }

                            if (i.HasVerifyItems)
                            {
                                InsertOrReplaceAll<VerifyItem>(i.VerifyItems.VerifyItemList);
                            }

                            if (i.PalletInfo != null)
                            {
                                DbService.InsertOrReplace(i.PalletInfo);
                            }

                            if (i.PartialItemInfo != null)
                            {
                                DbService.InsertOrReplace(i.PartialItemInfo);
                            }

                            // The ADR header and its ADRItems are written directly through
                            // DbService; the ADRItems call relies on HasADR for its guard.
                            if (i.HasADR)
                            {
                                DbService.InsertOrReplace(i.ADR);
                                DbService.InsertOrReplaceAll(i.ADR.ADRItems);
                            }

                            this.SaveItemPaymentData(i);

                            if (i.HasMeasures)
                            {
                                InsertOrReplaceAll<Measure>(i.Measures.MeasureItems);
                                // Each measure's adjustments are written separately, after the
                                // whole measure list.
                                i.Measures.MeasureItems.ForEach(m =>
                                {
                                    if (m.HasAdjustments)
                                    {
                                        InsertOrReplaceAll<Adjustment>(m.Adjustments.AdjustmentList);
                                    }
                                });
                            }
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Writes the stop invoice tree with each level owned by its parent. For example, stop Id 7
        /// and invoice Id 3 give invoice.OwnerId = 7, every payment OwnerId = 3, and each split the
        /// Id of its payment.
        /// </summary>
        private void SaveStopPaymentData(Stop stop)
        {
            if (Config.PaymentEnabled)
            {
                StopInvoice stopInvoice = stop.StopInvoice;
                // UpsertObj returns false for a null invoice, which skips the whole payments and
                // splits chain.
                if (this.UpsertObj(stop, stopInvoice))
                {
                    if (stopInvoice.HasPayments)
                    {
                        this.UpsertList(stopInvoice, stopInvoice.Payments.List);

                        foreach (Payment p in stopInvoice.Payments.List)
                        {
                            if (p.HasSplits)
                            {
                                this.UpsertList(p, p.PaymentSplits.List);
                            }
                        }
                    }
                }
            }
        }

        private void SaveJobPaymentData(Job job)
        {
            if (Config.PaymentEnabled)
            {
                this.SaveJobExpectedPayment(job);
                this.SaveJobInvoice(job);
            }
        }

        /// <summary>
        /// With no expected payment, neither its authorized payments nor its adjustments are
        /// written.
        /// </summary>
        private void SaveJobExpectedPayment(Job job)
        {
            JobExpectedPayment jobExpectedPayment = job.ExpectedPayment;
            if (this.UpsertObj(job, jobExpectedPayment))
            {
                if (jobExpectedPayment.HasAuthorizedPayments)
                {
                    this.UpsertList(jobExpectedPayment, jobExpectedPayment.AuthorizedPayments.List);
                }

                // SaveExpectedPaymentAdjustments checks for null adjustments itself.
                this.SaveExpectedPaymentAdjustments(jobExpectedPayment, jobExpectedPayment.PaymentAdjustments);
            }
        }

        /// <summary>
        /// Takes the owner as EntityBase so that job and item expected payments share it; each
        /// adjustment's taxes are then owned by that adjustment.
        /// </summary>
        private void SaveExpectedPaymentAdjustments(EntityBase owner, ExpectedPaymentAdjustments expPayAdjs)
        {
            if (expPayAdjs != null && expPayAdjs.HasData)
            {
                this.UpsertList(owner, expPayAdjs.List);

                foreach (ExpectedPaymentAdjustment a in expPayAdjs.List)
                {
                    this.SaveTaxes(a, a.Taxes);
                }
            }
        }

        private void SaveTaxes(EntityBase owner, Taxes taxes)
        {
            if (taxes != null && taxes.HasData)
            {
                this.UpsertList(owner, taxes.List);
            }
        }

        /// <summary>
        /// PartialCredit is saved even when the item has no expected payment; UpsertObj skips it
        /// when it is null.
        /// </summary>
        private void SaveItemPaymentData(Item item)
        {
            if (Config.PaymentEnabled)
            {
                ItemExpectedPayment itemExpectedPayment = item.ExpectedPayment;
                if (this.UpsertObj(item, itemExpectedPayment))
                {
                    this.SaveTaxes(itemExpectedPayment, itemExpectedPayment.Taxes);
                    this.SaveExpectedPaymentAdjustments(itemExpectedPayment, itemExpectedPayment.PaymentAdjustments);
                    // The package is owned by the expected payment rather than by the item.
                    this.UpsertObj(itemExpectedPayment, itemExpectedPayment.Package);
                }

                this.UpsertObj(item, item.PartialCredit);
            }
        }

        /// <summary>
        /// Service and product receipts are saved only when the job has an invoice, and both are
        /// owned by that invoice.
        /// </summary>
        private void SaveJobInvoice(Job job)
        {
            JobInvoice ji = job.JobInvoice;
            if (this.UpsertObj(job, ji))
            {
                this.SaveJobServiceReceipt(ji);
                this.SaveProductServiceReceipts(ji);
            }
        }

        private void SaveJobServiceReceipt(JobInvoice jobInvoice)
        {
            JobServiceReceipt jsr = jobInvoice.JobServiceReceipt;
            if (this.UpsertObj(jobInvoice, jsr))
            {
                if (jsr.HasPaymentAdjs)
                {
                    this.UpsertList(jsr, jsr.PaymentAdjs.List);
                }
            }
        }

        /// <summary>
        /// Each product receipt owns its unit-of-measure quantities and its product adjustments.
        /// </summary>
        private void SaveProductServiceReceipts(JobInvoice jobInvoice)
        {
            ProductServiceReceipts psrList = jobInvoice.ProductServiceReceipts;
            if (psrList != null && psrList.HasData)
            {
                this.UpsertList(jobInvoice, psrList.List);

                foreach (ProductServiceReceipt psr in psrList.List)
                {
                    if (psr.HasUnitOfMeasureQtys)
                    {
                        this.UpsertList(psr, psr.UnitOfMeasureQtys.List);
                    }

                    if (psr.HasProductAdjustments)
                    {
                        this.UpsertList(psr, psr.ProductAdjustments.List);
                    }
                }
            }
        }

        /// <summary>
        /// Not called from SaveRoute; a null receipt is ignored.
        /// </summary>
        public void SaveStopReceipt(PrintedReceipt stopReceipt)
        {
            if (stopReceipt != null)
            {
                DbService.InsertOrReplace(stopReceipt);
            }
        }

        /// <summary>
        /// Sets OwnerId from owner.Id, writes the object, and reports whether anything was written,
        /// so callers can skip children of a missing object. The owner must be non-null whenever
        /// obj is non-null.
        /// </summary>
        private bool UpsertObj(EntityBase owner, OwnedEntityBase obj)
        {
            bool retVal = false;

            if (obj != null)
            {
                obj.OwnerId = owner.Id;
                DbService.InsertOrReplace(obj);
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// All elements are stamped with the owner's Id first, then written in a single batch. A
        /// null or empty list does nothing.
        /// </summary>
        private void UpsertList<T>(EntityBase owner, List<T> list) where T : OwnedEntityBase
        {
            if (list != null && list.Any())
            {
                list.ForEach(obj =>
                    {
                        obj.OwnerId = owner.Id;
                    });

                DbService.InsertOrReplaceAll(list);
            }
        }

        /// <summary>
        /// Unlike UpsertList, this leaves OwnerId untouched and writes the elements as they are.
        /// </summary>
        private void InsertOrReplaceAll<T>(List<T> list) where T : EntityBase
        {
            if (list != null && list.Any())
            {
                DbService.InsertOrReplaceAll(list);
            }
        }

        /// <summary>
        /// Changes OwnerId on the pallets' own items and barcodes and appends to the caller's lists
        /// without clearing them, so reusing the same lists across calls accumulates entries.
        /// </summary>
        private void ScrapePalletData(Pallets pallets, List<Pallet> palletList, List<PalletItem> palletItemList, List<Barcode> barcodeList)
        {
            if (pallets != null && pallets.HasPallets)
            {
                palletList.AddRange(pallets.PalletList);
                pallets.PalletList.ForEach(p =>
                {
                    //Scrape Pallet Items
                    if (p.HasPalletItems)
                    {
                        p.PalletItems.ForEach(obj => obj.OwnerId = p.Id);
                        palletItemList.AddRange(p.PalletItems);
                    }

                    //Scrape pallet barcodes
                    if (p.HasBarcodes)
                    {
                        p.Barcodes.BarcodeList.ForEach(obj => obj.OwnerId = p.Id);
                        barcodeList.AddRange(p.Barcodes.BarcodeList);
                    }
                });
            }
        }

        /// <summary>
        /// Only a null surrogate list is skipped here. Surrogate barcodes keep whatever OwnerId
        /// they already carry.
        /// </summary>
        private void SaveStopPalletSurrogates(Stop stop)
        {
            if (stop.PalletSurrogates != null)
            {
                DbService.InsertOrReplaceAll(stop.PalletSurrogates);

                stop.PalletSurrogates.ForEach(ps =>
                {
                    if (ps.HasBarcodes)
                    {
                        InsertOrReplaceAll<Barcode>(ps.Barcodes.BarcodeList);
                    }
                });
            }
        }

    }
}
