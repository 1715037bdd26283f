/*
 * Turns a stop's arrive or complete status into an XML message, writes it and any image files into
 * the shared-messages directory, and hands the file paths to the platform service to broadcast.
 * When a request is given, BroadcastStopStatusMessage deep-copies it into a shared message type.
 * It indexes the copy's stop, jobs and items by id and parent id in EntityMap instances, refreshes
 * them from the Stop model, attaches field data and images, then serializes the result. The
 * written paths are recorded as StopStatusFile rows. Without a request, those recorded files are
 * broadcast again, but only if every one still exists; OnRouteReceived empties the directory when
 * a route arrives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.Xml;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Helpers;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Constants;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Persistence;
using Ralbebex.Mobile.Persistence.Entities;
using Ralbebex.Mobile.Persistence.FieldData.Entities;
using Ralbebex.Mobile.Persistence.FieldData.Services;
using Ralbebex.Mobile.Persistence.Interfaces;
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Routing.Enums;
using Ralbebex.Mobile.Routing.Events;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Messages.IntentSharedMessages;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Unity;
using Item = Ralbebex.Mobile.Routing.Model.Models.Item;
using RoutingStatus = Ralbebex.Mobile.Routing.Model.Enums.RoutingStatus;

namespace Ralbebex.Mobile.Routing.Services
{
    public class StatusMessageBroadcastService : IStatusMessageBroadcastService
    {
        /// <summary>
        /// Collaborators are filled by Unity property injection after construction, so none of them
        /// can be used from a constructor.
        /// </summary>
        [Dependency] public IConfiguration Config { get; set; }

        [Dependency] public IUnityContainer Container { get; set; }


        [Dependency] public IPlatformSpecificService PlatformSpecificService { get; set; }

        [Dependency] public IFileService FileSystemService { get; set; }

        [Dependency] public IMLFileSystemService MLFileSystemService { get; set; }

        [Dependency] public ILoggerService Logger { get; set; }

        [Dependency] public IRoutingDatabaseService DbService { get; set; }

        /// <summary>
        /// Root element name forced onto every serialized shared type in BuildStopStatusRequest,
        /// whichever derived type T is.
        /// </summary>
        private readonly string XML_ROOT_ELEMENT = "MobileLinkIntent";

        /// <summary>
        /// Each received route empties the shared-messages directory; StopStatusFile rows still
        /// point at the deleted files, so a later broadcast without a request for those stops hits
        /// the missing-file check and returns.
        /// </summary>
        [SubscribesTo("RouteReceived", typeof(EventHandler<RouteReceivedArgs>))]
        public void OnRouteReceived(object sender, RouteReceivedArgs e)
        {
            FileSystemService.DeleteDirectoryFiles(MLFileSystemService.GetSharedMessagesDir());
        }

        /// <summary>
        /// With a request, a fresh message is built, saved and recorded; without one, the files
        /// recorded earlier for the stop's current status are reused.
        /// </summary>
        public void BroadcastStopStatusMessage(Stop stop, IRequest req = null, MessageBroadcastType.BroadcastType type = MessageBroadcastType.BroadcastType.ReceiveStopStatus)
        {
            // Any other status returns before anything is written, recorded or broadcast.
            if ((stop.Status != RoutingStatus.COMPLETE && stop.Status != RoutingStatus.ARRIVE))
            {
                return;
            }

            string broadcastMsg = string.Empty;

            List<string> retFiles;

            if (req == null)
            {
                // Only rows whose recorded status equals the stop's current status count, so files
                // recorded at arrival are not reused once the stop is complete.
                retFiles = DbService.SelectListByOwnerId<StopStatusFile>(stop.Id).Where(f => f.Status == stop.Status)
                    .Select(f => f.Path).ToList();

                // All recorded files must still exist; for example, with three recorded paths and
                // one deleted, nothing is broadcast.
                if (!retFiles.Any() || retFiles.Any(f => !FileSystemService.FileExists(f)))
                {
                    // do not broadcast message if checked files do not exist
                    // one or more files for stop are not found
                    return;
                }
            }
            else
            {
                List<string> customFieldFiles;
                // Null when the shared-messages directory is not available, in which case nothing
                // is built.
                string stopStatusFileName = GetFileNameForStop(stop);

                if (stopStatusFileName == null)
                {
                    return;
                }

                // The request type must match the status: a CompleteStopRequest for a stop in
                // ARRIVE falls to the final else and returns. IsDepot picks the depot or customer
                // shared type.
                if (stop.Status == RoutingStatus.COMPLETE && req is CompleteStopRequest tReq)
                {
                    if (!stop.IsDepot)
                    {
                        (broadcastMsg, customFieldFiles) =
                            BuildStopStatusRequest<SharedCompleteStopRequest, CompleteStopRequest>(stop, tReq);
                    }
                    else
                    {
                        (broadcastMsg, customFieldFiles) =
                            BuildStopStatusRequest<SharedCompleteDepotRequest, CompleteStopRequest>(stop, tReq);
                    }
                }
                else if (stop.Status == RoutingStatus.ARRIVE && req is ArriveStopRequest aReq)
                {
                    if (!stop.IsDepot)
                    {
                        (broadcastMsg, customFieldFiles) =
                            BuildStopStatusRequest<SharedArriveStopRequest, ArriveStopRequest>(stop, aReq);
                    }
                    else
                    {
                        (broadcastMsg, customFieldFiles) =
                            BuildStopStatusRequest<SharedArriveDepotRequest, ArriveStopRequest>(stop, aReq);
                    }
                }
                else
                {
                    return;
                }

                // The main XML file is saved first and is always the first path in the list, ahead
                // of any image files.
                SaveContentToFile(stopStatusFileName, broadcastMsg);
                retFiles = new List<string> { stopStatusFileName };

                if (customFieldFiles != null && customFieldFiles.Any())
                {
                    // Image files come after the XML file in the order they were numbered while
                    // building the message.
                    retFiles.AddRange(customFieldFiles);
                }

                // record transaction so that we could check the existence of those files before sending message to integration app on later user action
                DbService.InsertItems(retFiles.Select(f => new StopStatusFile
                {
                    OwnerId = stop.Id,
                    Path = f,
                    Status = stop.Status
                }));
            }


            // On the path without a request broadcastMsg is still string.Empty, which is not null,
            // so the recorded files are broadcast and only an empty body is logged at debug level.
            if (broadcastMsg != null)
            {
                Logger.Information($"Broadcasting stop status message, stopId: \"{GetId(stop)}\", status: {stop.Status}");
                Logger.Debug(broadcastMsg);

                // Payment sends every file through the payment broadcast whatever the status;
                // otherwise the action depends on status and on whether the stop is a depot.
                if (type == MessageBroadcastType.BroadcastType.Payment)
                {
                    PlatformSpecificService.BroadcastPaymentMessage(retFiles);
                }
                else
                {
                    if (stop.Status == RoutingStatus.COMPLETE)
                    {
                        PlatformSpecificService.BroadcastStatusMessage(
                            stop.IsDepot ? BroadcastServiceActions.DEPOT_FINALIZED :
                            BroadcastServiceActions.CUSTOMER_STOP_FINALIZED_WITH_ROUTE, retFiles);
                    }
                    else
                    {
                        PlatformSpecificService.BroadcastArriveStopMessage(
                            stop.IsDepot ? BroadcastServiceActions.DEPOT_ARRIVE :
                            BroadcastServiceActions.CUSTOMER_STOP_ARRIVE, retFiles);
                    }
                }
            }
        }

        private string ReadFileForStopIfExists(string filename)
        {
            return FileSystemService.ReadAllText(filename);
        }

        private void SaveContentToFile(string filename, string content)
        {
            FileSystemService.WriteAllText(filename, content);
        }

        /// <summary>
        /// Two-level lookup from entity id to parent id to element, so the same id under different
        /// parents stays distinct. For example, two jobs whose items both have key "0" give one "0"
        /// entry holding one element per job id.
        /// </summary>
        private class EntityMap : Dictionary<string, Dictionary<string, ISharedMessageEntityElement>>
        {
            /// <summary>
            /// Associates a child entity with its parent id to be able to override the xml parent id to the right one in case of key collision (belonging to different parents).
            /// Item doesn't implement a parent entity id, and with StopKey as parent id on a case all items have a key of 0 the output xml was wrong.
            /// </summary>
            /// <param name="entityId">because keys might not be unique, ids are used as primary key for this lookup operation to reduce complexity</param>
            /// <param name="entity">entity usually part of request</param>
            /// <param name="parentId">The parent for this child</param>
            internal void AddEntity(string entityId, ISharedMessageEntityElement entity, string parentId)
            {
                // The first element added for an id and parent pair wins; later duplicates are
                // dropped silently.
                if (ContainsKey(entityId))
                {
                    var dic = this[entityId];

                    if (!dic.ContainsKey(parentId))
                    {
                        dic.Add(parentId, entity);
                    }
                }
                else
                {
                    Add(entityId,
                        new Dictionary<string, ISharedMessageEntityElement>
                        {
                            {parentId, entity}
                        });
                }
            }

            /// <summary>
            /// Returns null when either the entity id or the parent id is unknown, because the
            /// indexer's exception is swallowed.
            /// </summary>
            internal ISharedMessageEntityElement GetEntity(string entityId, string parentId)
            {
                try
                {
                    return this[entityId][parentId];
                }
                catch
                {
                    // ignored
                }

                return null;
            }
        }

        /// <summary>
        /// Map keys are built from the shared elements and lookups from the model, so each pair of
        /// overloads must agree. Stops and items fall back to their key when the id is null or
        /// empty; for example, StopId "" with StopKey "17" gives "17". Jobs use JobId only.
        /// </summary>
        private string GetId(SharedCompleteStopRequest stop)
        {
            return string.IsNullOrEmpty(stop.StopId) ? stop.StopKey : stop.StopId;
        }

        private string GetId(SharedMessageJobElement job)
        {
            return job.JobId;
        }

        private string GetId(SharedMessageItemElement item)
        {
            return string.IsNullOrEmpty(item.ItemId) ? item.Key : item.ItemId;
        }

        private string GetId(Stop stop)
        {
            return string.IsNullOrEmpty(stop.StopId) ? stop.StopKey : stop.StopId;
        }

        private string GetId(Job job)
        {
            return job.JobId;
        }

        private string GetId(Item item)
        {
            return string.IsNullOrEmpty(item.ItemId) ? item.ItemKey : item.ItemId;
        }

        /// <summary>
        /// Deep copy object by serializing and deserializing with ignored elements based on the attribute override.
        /// </summary>
        /// <typeparam name="T">Return type</typeparam>
        /// <typeparam name="K">Source type</typeparam>
        /// <param name="srcReq"></param>
        /// <returns></returns>
        private T DeepCopy<T, K>(K srcReq)
        {
            // The source request's XML body is read back as T, so only data whose element names T
            // also declares carries over into the copy.
            var body = WGlnCommHelper.SerializeBody(srcReq);
            var serializerOverrides = new XmlAttributeOverrides();
            var ignoreAttrs = new XmlAttributes() { XmlIgnore = true };
            // Measures, FieldData and Notifications are ignored by their member names on the type
            // of T that declares them (the serializer reads a base type's members with that type's
            // overrides), so the copy leaves them empty and ProcessStop and ProcessFieldData fill
            // them again.
            GetIgnoredElements(srcReq).ForEach(el => serializerOverrides.Add(typeof(T).GetProperty(el).DeclaringType, el, ignoreAttrs));
            return Serializer.Deserialize<T>(body, serializerOverrides);
        }

        /// <summary>
        /// Builds the shared complete request based on the input and output types
        /// </summary>
        /// <typeparam name="T">Output type</typeparam>
        /// <typeparam name="K">Source type that contains implementation</typeparam>
        /// <param name="stop"></param>
        /// <param name="srcReq"></param>
        /// <returns>XML string representation of response</returns>
        private (string, List<string>) BuildStopStatusRequest<T, K>(Stop stop, K srcReq)
            where T : SharedCompleteStopRequest
            where K : StatusMessageBaseRequest
        {
            // Because there is no parse method that can go from base object back to derived type, necessary conversion is done by a deep copy.
            var resp = DeepCopy<T, K>(srcReq);
            // Stop, jobs and items get separate maps because each level is later matched on its
            // own by ProcessFieldData; the stop sits under the route id, jobs under the stop id,
            // and items under their job id.
            var entityMap = new EntityMap();
            var jobMap = new EntityMap();
            var itemMap = new EntityMap();

            // due to collision of keys single ids are used and mapped to parent obj key when applicable.
            entityMap.AddEntity(GetId(resp), resp, resp.RouteId);
            // Taken before ProcessStop, which fills an empty Jobs list from the model; jobs built
            // that way are complete already and are not in jobMap, so the loop below is skipped
            // for them.
            bool hasJobs = resp.Jobs.Any();

            resp.Jobs.ForEach(j =>
            {
                jobMap.AddEntity(GetId(j), j, GetId(resp));
                j.Items.ForEach(i => itemMap.AddEntity(GetId(i), i, GetId(j)));
            });

            // Must run before the job loop and before serializing: it sets Status from Cmd, clears
            // Cmd, FieldData and Notifications, and moves the route into its own element.
            ProcessStop(stop, resp);

            var reconcileItems = new List<SharedMessageItemElement>();

            if (hasJobs)
            {
                foreach (var job in stop.Jobs)
                {
                    // Only jobs that were present in the copied request are refreshed; a model job
                    // with no match is skipped, though its items are still checked.
                    if (jobMap.GetEntity(GetId(job), GetId(stop)) is SharedMessageJobElement jobElem)
                    {
                        ProcessJob(job, jobElem);
                    }

                    foreach (var item in job.Items)
                    {
                        if (itemMap.GetEntity(GetId(item), GetId(job)) is SharedMessageItemElement itemElem)
                        {
                            ProcessItem(item, itemElem);
                        }

                        // Reconcile items are built as new elements whether or not the request
                        // held them, and are used only when the result is a depot request.
                        if (item.IsReconcileItem)
                        {
                            reconcileItems.Add(ProcessItem(item));
                        }
                    }
                }
            }

            if (resp is SharedCompleteDepotRequest dep && reconcileItems.Any())
            {
                dep.ReconcileItems = new SharedMessagereconcileItemElement { ReconcileItem = reconcileItems };
            }

            List<string> custFieldDataFileNames = null;
            // Field data and the signature are only handled for complete requests, so an arrive
            // message always returns a null file list.
            var completedStopReq = srcReq as CompleteStopRequest;
            if (completedStopReq != null)
            {
                custFieldDataFileNames = new List<string>();

                // FieldData is read from the original request because the copy's FieldData was
                // excluded; each map attaches the groups whose owner and parent match its own
                // level.
                ProcessFieldData(srcReq, entityMap, stop, custFieldDataFileNames);
                ProcessFieldData(srcReq, jobMap, stop, custFieldDataFileNames);
                ProcessFieldData(srcReq, itemMap, stop, custFieldDataFileNames);

                // write the stored signature into a file and save its name to message
                if (!string.IsNullOrEmpty(completedStopReq.Contact?.Signature))
                {
                    // Index is the file count plus one, so the signature follows any field-data
                    // images. With two images saved as IMG_1 and IMG_2, the signature becomes
                    // IMG_3. Passing null makes the signature be read from the database.
                    var sigFileName = ProcessContactSignature(stop, null, custFieldDataFileNames.Count + 1);
                    resp.Contact.Signature = Path.GetFileName(sigFileName);
                    custFieldDataFileNames.Add(sigFileName);
                }

                // null to avoid condition checking on calling side
                if (!custFieldDataFileNames.Any())
                {
                    // An empty list becomes null, which the caller treats the same as having no
                    // extra files.
                    custFieldDataFileNames = null;
                }
            }

            var xmlAttrOvr = new XmlAttributeOverrides();
            // Overriding the root on T itself gives every shared type the same root element in the
            // output XML.
            xmlAttrOvr.Add(typeof(T), new XmlAttributes { XmlRoot = new XmlRootAttribute(XML_ROOT_ELEMENT) });
            return (Serializer.Serialize(typeof(T), resp, xmlAttrOvr), custFieldDataFileNames);
        }

        /// <summary>
        /// Writes the contact signature, taken from the given base64 string or else from the DB, to the file system and returns the path.
        /// </summary>
        /// <param name="stop"></param>
        /// <param name="signature"></param>
        /// <param name="idx"></param>
        /// <returns></returns>
        private string ProcessContactSignature(Stop stop, string signature, int idx)
        {
            // find image file
            var file = GetFileNameForStopImage(stop, stop.Status, $"IMG_{idx}");

            // get buffer
            byte[] imgBytes = null;

            // With no signature passed in, the stored signature for the stop is used, and only
            // when it has an image.
            if (string.IsNullOrEmpty(signature))
            {
                var signatureEntity = Container.Resolve<ICustomerSignatureService>().GetSignature(stop.Id);

                if (signatureEntity.HasImage)
                {
                    imgBytes = signatureEntity.ImageBytes;
                }
            }
            else
            {
                // Signatures passed in are base64, unlike field-data images, which are hex
                // strings.
                imgBytes = Convert.FromBase64String(signature);
            }

            // A failed save returns null instead of a path.
            if (!Container.Resolve<IPictureService>().SaveJpgImageToFile(imgBytes, file))
            {
                return null;
            }

            return file;
        }

        private SharedRouteElement CreateRouteElement(Route route)
        {
            var driverSettings = Resolver.Resolve<IDriverOptionsService>();
            return new SharedRouteElement()
            {
                RouteKeys = !Config.Is2020Mode
                    ? null
                    : new SharedRouteKey() { RouteKeys = driverSettings.GetDriverOptions().RouteTemplateKeys },
                RouteName = route.Name,
                RouteId = route.RouteId
            };
        }

        private SharedDepotElement CreateDepotElement(Stop stop)
        {
            // The depot comes from the trip's start depot, and the element is null when the trip
            // has none. DepotKey is taken from the device's center key, not from the depot stop.
            var depot = stop.ParentTrip.StartDepot;
            return depot == null
                ? null
                : new SharedDepotElement
                {
                    DepotKey = Config.DeviceInfo.CenterKey,
                    DepotId = depot.StopId,
                    DepotName = depot.StopName,
                    Address = depot.Address,
                    Address2 = depot.Address2,
                    City = depot.City,
                    State = depot.State,
                    PostalCode = depot.PCode
                };
        }

        /// <summary>
        /// Creates file from field data image.
        /// </summary>
        /// <param name="stop"></param>
        /// <param name="encodedImg"></param>
        /// <returns></returns>
        private string CreateFileForImage(Stop stop, string encodedImg, int idx)
        {
            // find image file
            var file = GetFileNameForStopImage(stop, stop.Status, $"IMG_{idx}");

            // Field-data images are hex encoded; they are decoded and saved as JPEG under the
            // stop's file name plus the image index.
            var imgBytes = HexUtil.HexStringToBytes(encodedImg);

            if (!Resolver.Resolve<IPictureService>().SaveJpgImageToFile(imgBytes, file))
            {
                return null;
            }

            return file;
        }

        /// <summary>
        /// Returns those of the three property names that the request's runtime type actually has.
        /// For example, a request type without FieldData yields only Measures and Notifications, so
        /// only those are left out of the copy.
        /// </summary>
        private List<string> GetIgnoredElements<K>(K req)
        {
            var res = new List<string>();
            var propsToIgnore = new List<string>
            {
                nameof(SharedCompleteStopRequest.Measures),
                nameof(SharedCompleteStopRequest.FieldData),
                nameof(SharedCompleteStopRequest.Notifications)
            };

            var fields = req.GetType().GetRuntimeProperties();

            propsToIgnore.ForEach(iel =>
            {
                var field = fields.FirstOrDefault(f => f.Name == iel);

                if (field != null)
                {
                    // XmlAttributeOverrides name the member, not its XML element
                    res.Add(iel);
                }
            });

            return res;
        }

        /// <summary>
        /// Always uses the default broadcast type, so this path never sends a payment broadcast.
        /// </summary>
        public void BroadcastStopMessages(Stop stop, IRequest req = null)
        {
            BroadcastStopStatusMessage(stop, req);
        }

        private List<SharedMessageMeasureElement> CreateMearsureItemElements(Measures items)
        {
            // Actual and planned values are carried as strings made by ToString.
            return items.MeasureItems.Select(mi => new SharedMessageMeasureElement
            {
                MId = mi.MeasureId,
                Name = mi.MeasureName,
                Key = mi.Key,
                Actual = mi.ActualValue.ToString(),
                Planned = mi.PlannedValue.ToString()
            }).ToList();
        }

        /// <summary>
        /// Refreshes an element copied from the request in place, or builds a new one when none is
        /// passed, for example for reconcile items.
        /// </summary>
        private SharedMessageItemElement ProcessItem(Item item, SharedMessageItemElement itemEntity = null)
        {
            itemEntity = itemEntity ?? new SharedMessageItemElement();
            itemEntity.ExpectedPayment = item.ExpectedPayment;
            itemEntity.ItemId = item.ItemId;
            itemEntity.Description = item.Desc;
            itemEntity.Name = item.ItemName;
            itemEntity.Key = item.ItemKey;
            itemEntity.Comment = item.Comment;
            itemEntity.PurposeId = item.PurposeId;
            itemEntity.ProductKey = item.ProductKey;
            itemEntity.Desc = item.Desc;
            itemEntity.Pcs = item.Pcs;

            // Outside 2020 mode the piece counts are cleared to null; ServicedOnPallet is only set
            // in 2020 mode and is false when there is no pallet info.
            if (Config.Is2020Mode)
            {
                itemEntity.OrderedPcs = (int)item.OrderedPcs;
                itemEntity.ActualPcs = item.ActualPcs;
                itemEntity.ServicedOnPallet = item.PalletInfo?.ServicedOnPallet ?? false;
            }
            else
            {
                itemEntity.OrderedPcs = null;
                itemEntity.ActualPcs = null;
            }

            // Extensions and measures are replaced only when the model has them; otherwise values
            // already on a copied element are kept.
            if (item.HasExtensions)
            {
                itemEntity.Extensions = item.Extensions.ExtensionItems;
            }

            if (item.HasMeasures)
            {
                itemEntity.Measures = CreateMearsureItemElements(item.Measures);
            }

            return itemEntity;
        }

        private SharedMessageJobElement ProcessJob(Job job, SharedMessageJobElement jobEntity = null)
        {
            // A new element gets its items built from the model; an existing element keeps its
            // items, which BuildStopStatusRequest refreshes one by one.
            var returnValue = jobEntity ?? new SharedMessageJobElement
            {
                Items = job.Items.Select(i => ProcessItem(i)).ToList()
            };

            jobEntity = returnValue;

            jobEntity.JType = StopTypesUtil.ToIntString(job.JobType);
            jobEntity.JobId = job.JobId;
            jobEntity.ExpectedPayment = job.ExpectedPayment;
            jobEntity.Name = job.JobName;
            jobEntity.PONumber = job.PONumber;

            // A failure while checking or formatting the order date is swallowed, so the job is
            // still sent, just without OrderDate.
            try
            {
                if (job.OrderDate.IsValidDateTime())
                {
                    jobEntity.OrderDate = DateTimeUtil.ToString(job.OrderDate);
                }
            }
            catch (Exception)
            {
                // ignore
                // not mission critical
            }

            if (job.HasExtensions)
            {
                jobEntity.Extensions = job.Extensions.ExtensionItems;
            }

            if (job.HasMeasures)
            {
                jobEntity.Measures = CreateMearsureItemElements(job.Measures);
            }

            // The contact is copied only when the job has one; otherwise an existing element keeps
            // whatever contact it already had.
            if (job.Contact != null)
            {
                jobEntity.Contact = new ContactElement
                {
                    IsNew = job.Contact.IsNew,
                    ContactId = job.Contact.ContactId,
                    FirstName = job.Contact.FirstName,
                    LastName = job.Contact.LastName,
                    Email = job.Contact.Email,
                    PhoneNumber = job.Contact.PhoneNumber
                };
            }

            return jobEntity;
        }

        private SharedCompleteStopRequest ProcessStop(Stop stop, SharedCompleteStopRequest stopEntity)
        {
            if (stop.HasExtensions)
            {
                stopEntity.Extensions = stop.Extensions.ExtensionItems;
            }


            if (stop.HasMeasures)
            {
                stopEntity.Measures = CreateMearsureItemElements(stop.Measures);
            }

            // Jobs are taken from the model only when the copied request had none, so the
            // request's job structure wins when present.
            if (stopEntity.Jobs == null || !stopEntity.Jobs.Any())
            {
                stopEntity.Jobs = stop.Jobs.Select(j => ProcessJob(j)).ToList();
            }

            // do not send command code, but the command's own name, declared before its aliases
            stopEntity.Status = typeof(Commands).GetFields(BindingFlags.Public | BindingFlags.Static).First(f => (int)f.GetValue(null) == int.Parse(stopEntity.Cmd)).Name;

            // By this point Status holds the Commands field name whose value equals Cmd. That
            // lookup must run before Cmd is cleared below; it throws if Cmd is not an integer or
            // if no public static field has that value.
            stopEntity.StartDepot = CreateDepotElement(stop);
            stopEntity.StopName = stop.StopName;
            stopEntity.CustomerNumber = stop.CustomerNumber;
            stopEntity.LocationAddress = stop.Address;
            stopEntity.LocationAddress2 = stop.Address2;
            stopEntity.LocationCity = stop.City;
            stopEntity.LocationState = stop.State;
            stopEntity.LocationPostalCode = stop.PCode;
            stopEntity.StopNumber = stop.Sequence.ToString() ?? "";
            stopEntity.PrintReceipt = stop.PrintReceipt;

            {
                // The driver name is taken from the resolved device info, not from the request.
                var deviceInfo = Resolver.Resolve<IDeviceInfo>();
                stopEntity.DriverName = deviceInfo.DriverName;
            }


            // things below manipulated by serialization/deserialization
            stopEntity.Cmd = null;
            // Notifications and FieldData are cleared because field data is attached per entity as
            // IntentFieldData by ProcessFieldData.
            stopEntity.Notifications = null;
            stopEntity.FieldData = null;

            // remove those because already assigned to the route element
            stopEntity.Route = CreateRouteElement(stop.ParentTrip.ParentRoute);
            // Clearing these does not affect the field-data lookups, since the stop was already
            // entered in entityMap under the route id.
            stopEntity.RouteId = null;
            stopEntity.RouteName = null;

            return stopEntity;
        }

        private void ProcessFieldData(StatusMessageBaseRequest req, EntityMap ownerIdMap, Stop stop, List<string> imageFiles)
        {
            req.FieldData?.ForEach(fParent =>
            {
                // hierarchy: Stop -> Job -> Item

                string entityId = fParent.OwnerId ?? GetId(stop);

                // Without an explicit parent, LCode "2" is parented on the stop id and anything
                // else on the current route id, matching the parents used when the maps were
                // built.
                var parentId = fParent.ParentId ?? (fParent.LCode == "2" ? GetId(stop) : Container.Resolve<IRoute>().RouteId);

                // A group whose owner and parent pair is not in this map is skipped here and may
                // match one of the other maps.
                var entity = ownerIdMap.GetEntity(entityId, parentId);

                if (entity != null)
                {
                    // Created lazily, so entities without matching field data keep a null list.
                    if (entity.IntentFieldData == null)
                    {
                        entity.IntentFieldData = new List<SharedMessageFieldDatasElement>();
                    }

                    // service expects field data to be generated from front elements - simple fields or repeatable fields
                    // when building individual field data only one simple field is expected + a single item is required in repeatable field
                    fParent.Fields?.ForEach(f =>
                    {
                        var merge = CreateSharedMessageFieldDataElement(f, entityId, parentId, stop, imageFiles);
                        entity.IntentFieldData.Add(merge);
                    });

                    // Simple fields and repeatable fields are appended to the same IntentFieldData
                    // list, simple ones first.
                    fParent.RFields?.ForEach(fR =>
                    {
                        var merge = CreateSharedMessageFieldDataElement(fR, entityId, parentId, stop, imageFiles);
                        entity.IntentFieldData.Add(merge);
                    });
                }
            });
        }

        private SharedMessageFieldDataValueElement CreateSharedMessageFieldDataValueElement(MessageFieldElement fd, string entityId, string parentId, Stop stop, List<string> imageFiles)
        {
            var val = new SharedMessageFieldDataValueElement
            {
                Value = fd.Value,
                ImageTID = fd.ImageId
            };

            // instantiate followups
            val.FollowUps = new List<SharedMessageFieldDatasElement>();

            // Images become files only when the configuration enables it. The index continues from
            // the shared list, so numbering runs across the whole message, and a failed save
            // neither adds a file nor uses up an index.
            if (Config.BroadcastCompleteMessageIncludeImage && !string.IsNullOrEmpty(fd.Image))
            {
                int fileIdx = imageFiles.Count + 1;
                var file = CreateFileForImage(stop, fd.Image, fileIdx);

                if (!string.IsNullOrEmpty(file))
                {
                    val.File = Path.GetFileName(file);
                    imageFiles.Add(file);
                }
            }

            // process follow ups and repeatable fields
            fd.Childs?.ForEach(fdf =>
            {
                // construct followup
                var followUp = CreateSharedMessageFieldDataElement(fdf, entityId, parentId, stop, imageFiles);
                val.FollowUps.Add(followUp);
            });

            fd.RFields?.ForEach(fdR =>
            {
                // construct repeatable field as followup of sibling situations
                var followUp = CreateSharedMessageFieldDataElement(fdR, entityId, parentId, stop, imageFiles);
                val.FollowUps.Add(followUp);
            });

            return val;
        }

        /// <summary>
        /// Creates shared message field data element based on a simple or repeatable field or a list of simple fields
        /// </summary>
        /// <param name="list"></param>
        /// <param name="entityId"></param>
        /// <param name="parentId"></param>
        /// <returns></returns>
        private SharedMessageFieldDatasElement CreateSharedMessageFieldDataElement(List<MessageFieldElement> list, string entityId, string parentId, Stop stop, List<string> imageFiles)
        {
            // The first field names the group with its FId and Name, and each field in the list
            // adds one value; the list needs at least one element.
            var first = list.First();

            var el = new SharedMessageFieldDatasElement
            {
                FId = first.FId,
                Name = first.Name,
                Values = new List<SharedMessageFieldDataValueElement>()
            };

            list.ForEach(f =>
            {
                var val = CreateSharedMessageFieldDataValueElement(f, entityId, parentId, stop, imageFiles);
                el.Values.Add(val);
            });

            return el;
        }

        /// <summary>
        /// A single field is wrapped in a one-element list, so it gives a group with one value.
        /// </summary>
        private SharedMessageFieldDatasElement CreateSharedMessageFieldDataElement(MessageFieldElement fd, string entityId, string parentId, Stop stop, List<string> imageFiles)
        {
            var arr = new List<MessageFieldElement> { fd };
            return CreateSharedMessageFieldDataElement(arr, entityId, parentId, stop, imageFiles);
        }

        private SharedMessageFieldDatasElement CreateSharedMessageFieldDataElement(MessageRepeatableFieldElement fdR, string entityId, string parentId, Stop stop, List<string> imageFiles)
        {
            // if the driver added more sibling situations process fields,
            // otherwise process first field in each sibling situation
            var arr = (fdR.Fields?.Any() ?? false) ? fdR.Fields : (fdR.Childs?.Any() ?? false) ? fdR.Childs : null;
            return CreateSharedMessageFieldDataElement(arr, entityId, parentId, stop, imageFiles);
        }

        private string GetFileNameForStop(Stop stop)
        {
            return GetFileNameForStop(stop, stop.Status);
        }

        private string GetFileNameForStop(Stop stop, RoutingStatus status)
        {
            // An unknown status leaves the time part empty.
            var timeStatus = "";
            var ownerId = GetId(stop);

            var dir = MLFileSystemService.GetSharedMessagesDir();
            if (string.IsNullOrEmpty(dir))
            {
                return null;
            }

            switch (status)
            {
                case RoutingStatus.ARRIVE:
                    // The time part is the arrival time for ARRIVE and the departure time for
                    // COMPLETE.
                    timeStatus = stop.ArrivedTime.ToString("yyyyMMdd_HHmmss");
                    break;
                case RoutingStatus.COMPLETE:
                    timeStatus = stop.DepartTime.ToString("yyyyMMdd_HHmmss");
                    break;
            }

            // Gives, for example, "S1_COMPLETE_yyyyMMdd_HHmmss.xml" with the time filled in; the
            // escaping turns characters such as spaces in the id into "%20".
            return Path.Combine(dir, Uri.EscapeUriString($"{ownerId}_{stop.Status}_{timeStatus}.xml"));
        }

        private string GetFileNameForStopImage(Stop stop, RoutingStatus status, string imageName)
        {
            //extends stoptime file name with image name in order to broadcast it in same time stamp
            var stopFileName = GetFileNameForStop(stop, status);
            // The image goes in the same directory and takes the stop file's base name, so it
            // carries the same time stamp, e.g. "S1_COMPLETE_yyyyMMdd_HHmmss_IMG_2.jpg".
            return Path.Combine(Path.GetDirectoryName(stopFileName), Path.GetFileNameWithoutExtension(stopFileName) + "_" + imageName + ".jpg");
        }
    }
}
