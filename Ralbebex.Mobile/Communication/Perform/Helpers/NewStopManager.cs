/*
 * Writes stops received as routing model objects into the in-memory record stores, along with
 * their contacts, orders and order items, one upsert per record. CreateStopsFromMlxStops drives
 * the walk. It creates each stop, then the stop's contacts, then an order for each job, then an
 * item record for each non-empty item under each created order. Ids that are not numeric get a
 * LUID generated from the incoming id string through GuidToLuidMap. When the constructor's command
 * parses to TRANSFER_REQUEST, every created stop, order and item gets transfer status 1 and the
 * same transfer time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication.Perform.Sync;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    internal class NewStopManager
    {
        protected ILoggerService Logger { get; } = new T2020LoggerProxy();
        protected RecordStore<ScheduleEntryRecord> StopStore;
        protected RecordStore<OrderRecord> OrderStore;
        protected RecordStore<OrderItemRecord> OiStore;
        protected RecordStore<ContactRecord> ContactStore;
        protected int ScheduleId { get; set; }
        Commands Command = Commands.UNKNOWN;
        /// <summary>
        /// Captured once in the constructor, so all records from one manager share a single
        /// transfer time; for other commands it keeps its default value.
        /// </summary>
        private DateTime TransferTime;

        internal NewStopManager(int scheduleId, string command)
        {
            ScheduleId = scheduleId;
            StopStore = MemTableStore.getRecordStore<ScheduleEntryRecord>();
            OrderStore = MemTableStore.getRecordStore<OrderRecord>();
            OiStore = MemTableStore.getRecordStore<OrderItemRecord>();
            ContactStore = MemTableStore.getRecordStore<ContactRecord>();
            Command = CommandsUtil.Parse(command);
            if (Command == Commands.TRANSFER_REQUEST)
            {
                TransferTime = DateTime.Now;
            }
        }

        internal void CreateStopsFromMlxStops( List<Stop> stops )
        {
            if (stops == null)
                return;
            foreach (Stop stop in stops)
            {
                var stopRec = CreateStopFromMlxStop( stop );
                // A stop that failed to save comes back as null, and its contacts and jobs are
                // then skipped entirely.
                if ( stopRec != null )
                {
                    CreateContactsFromMlxContacts( stop, stopRec.customerAddressId );

                    stop.ForEachJob((job) =>
                    {
                        OrderRecord orderRec = CreateOrderFromMlxJob( stopRec.luid, job );
                        // Items are written only for jobs whose order record was created, and they
                        // link to that order through its order number.
                        if (orderRec != null)
                        {
                            job.ForEachItem( (item) =>
                            {
                                // Empty items and pallet surrogates never become item records.
                                if ( item.IsEmpty == false && !(item is PalletSurrogate) )
                                {
                                    CreateItemFromMlxJob(orderRec.orderNumber, item);
                                }
                            });
                        }
                    });
                }
            }
        }

        internal void CreateContactsFromMlxContacts(Stop stop, int customerAddressId)
        {
            var contacts = stop.Contacts;
            if (contacts?.HasContacts == true)
            {
                foreach (var contact in contacts.ContactList)
                {
                    int contactId = StringUtil.ToInt( contact.ContactId, 0);
                    // A contact is created only if its id is not a non-zero number and no LUID is
                    // mapped for it yet; numeric ids and already-mapped ids are left alone. As a
                    // result, contactId is always 0 inside this branch.
                    if ( contactId == 0 && GuidToLuidMap.GetLuidForGuid(typeof(ContactRecord), contact.ContactId) == 0 )
                    {
                        ContactRecord crec = ContactManager.CreateContactRecord(contact, false);
                        crec.customerAddressId = customerAddressId;
                        crec.contactId = contactId;
                        GuidToLuidMap.GenerateLuid(crec, contact.ContactId);

                        ContactStore.UpsertRecord(crec);
                    }
                }
            }
        }

        internal ScheduleEntryRecord CreateStopFromMlxStop( Stop stop )
        {
            try
            {
                int customerAddressId;
                // A location key that is not an integer gives customer address id 0, and the
                // stop's contacts inherit that value.
                if (!int.TryParse(stop.LocationKey, out customerAddressId))
                {
                    customerAddressId = 0;
                }

                ScheduleEntryRecord newStopRec =
                    new ScheduleEntryRecord()
                    {
                        scheduleId = ScheduleId,
                        scheduleEntryTypeId = 6,
                        createdDateTime = System.DateTime.Now,
                        expectedSequence = stop.Sequence,
                        serviceInstructions = stop.Comment,
                        expectedStartDateTime = DateTimeUtil.FirstValid(stop.PlannedArrive, stop.PlannedBegin),
                        expectedEndDateTime = DateTimeUtil.FirstValid(stop.PlannedComplete, stop.PlannedDepart),
                        latitude = MapCoord.To2020Units(stop.Latitude),
                        longitude = MapCoord.To2020Units(stop.Longitude),
                        customerAddressId = customerAddressId,
                    };

                // The LUID has to be set here, because the orders created for this stop point at
                // stopRec.luid.
                GuidToLuidMap.GenerateLuid(newStopRec, stop.StopId);

                if (Command == Commands.TRANSFER_REQUEST)
                {
                    newStopRec.transferStatus = 1;
                    newStopRec.transferDateTime = TransferTime;
                }

                StopStore.UpsertRecord(newStopRec);

                return newStopRec;
            }
            catch (Exception ex)
            {
                // Any failure is logged and null is returned, which makes CreateStopsFromMlxStops
                // skip this stop.
                Logger.Error(ex, "failed to create new stop");
                return null;
            }
        }

        internal OrderRecord CreateOrderFromMlxJob(int stopLuid, Job job)
        {
            try
            {
                OrderRecord o = new OrderRecord()
                {
                    scheduleEntry_LUID = stopLuid,
                    orderId = StringUtil.ToInt(job.JobId, 0),
                    orderNumber = job.JobName,
                    alertText = job.Comment,
                    serviceInstructions = job.Desc,
                    signatureRequiredFl = ByteUtil.ToByte(job.SignatureRequired),
                    signatureCaptureTypeId = (int)job.SignatureCaptureMode,
                    orderProperties = PropertyToExtensionConverter.ToProperties(job.Extensions)
                };

                // A job id that is not numeric gives orderId 0, and only in that case is a LUID
                // generated from the job id string.
                if (o.orderId == 0)
                {
                    GuidToLuidMap.GenerateLuid(o, job.JobId);
                }

                if (Command == Commands.TRANSFER_REQUEST)
                {
                    o.transferStatus = 1;
                    o.transferDateTime = TransferTime;
                }

                OrderStore.UpsertRecord(o);

                CreateExpectedPaymentFromMlxJob( o, job );

                return o;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "failed to create new order");
                return null;
            }
        }

        internal OrderItemRecord CreateItemFromMlxJob( string orderNumber, Item item)
        {
            try
            {
                OrderItemRecord oi = new OrderItemRecord()
                {
                    orderId = StringUtil.ToInt(item.JobId, 0),
                    orderNumber = orderNumber,
                    orderItemId = StringUtil.ToInt(item.ItemId, 0),
                    purposeId = StringUtil.ToInt(item.PurposeId, 0),
                    serviceQuantity = item.Pcs,
                    description = item.Desc,
                    note = item.Comment,
                    itemName = item.ProductKey,
                    lineNumber = item.ItemKey,
                    barcodeNumber = ConvertTo2020Barcodes(item.Barcodes),
                    orderItemProperties = PropertyToExtensionConverter.ToProperties(item.Extensions),
                };

                // Non-numeric item ids get a LUID from the item id string, as orders do; the order
                // id is parsed from the item's own JobId, not taken from the order record.
                if (oi.orderItemId == 0)
                {
                    GuidToLuidMap.GenerateLuid(oi, item.ItemId);
                }

                if (Command == Commands.TRANSFER_REQUEST)
                {
                    oi.transferStatus = 1;
                    oi.transferDateTime = TransferTime;
                }

                OiStore.UpsertRecord(oi);

                CreateExpectedPaymentFromMlxItem( oi, item );

                return oi;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "failed to create new item");
                return null;
            }
        }

        /// <summary>
        /// Joins the barcodes from the second entry onward with commas, leaving out the first.
        /// Example: [A, B, C] gives "B,C". A null list, or one with fewer than two entries, gives
        /// null.
        /// </summary>
        internal string ConvertTo2020Barcodes( Barcodes barcodes )
        {
            var list = barcodes?.BarcodeList;
            if ( list != null && list.Count > 1 )
            {
                StringBuilder barBuilder = new StringBuilder();
                for ( int i = 1; i < list.Count ; ++i )
                {
                    if (barBuilder.Length > 0)
                        barBuilder.Append(",");
                    barBuilder.Append(list.ElementAt(i));
                }
                return barBuilder.ToString();
            }
            return null;
        }

        private void CreateExpectedPaymentFromMlxJob( OrderRecord orderRec, Job job)
        {
        }

        private void CreateExpectedPaymentFromMlxItem( OrderItemRecord itemRec, Item item )
        {
        }
    }
}
