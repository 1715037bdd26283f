/*
 * Builds message elements from stored field data and sends the images found along the way. Forms
 * for a route, job or item are looked up by action, their editable, non-label fields' stored
 * values become message field elements, and branches without content are pruned. Image and
 * signature values are hex-encoded into the element and also queued in _imagesPicturesToReport,
 * with owner ids found by walking the current route's stops, jobs and items. TrySendImagePictures
 * later drains that queue, either as image-server uploads or as one ImageRequest per image, and
 * clears it only when something was sent.
 */
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.FieldData.Constants;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Persistence.FieldData;
using Ralbebex.Mobile.Persistence.FieldData.Entities;
using Ralbebex.Mobile.Persistence.FieldData.Services;
using Ralbebex.Mobile.Persistence.FieldData.Utils;
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Scripts;
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Unity;

namespace Ralbebex.Mobile.Routing.MessageBuilders
{
    /// <summary>
    /// Instances keep a queue of images collected while forms are built, so messages should be
    /// built and their images sent with the same builder before ResetImagesToReport or a successful
    /// TrySendImagePictures empties the queue.
    /// </summary>
    public class RequestBuilder
    {
        public IUnityContainer Container { get; set; }
        public IConfiguration Config { get; set; }
        public ILoggerService Logger { get; set; }
        public IDeviceInfo DeviceInfo { get; set; }
        public IRoutingDatabaseService DbService { get; set; }
        public IApplicationInfo AppInfo { get; set; }
        public IFieldDataSqlService FdSqlService { get; set; }

        /// <summary>
        /// Filled by AddImageToReport with at most one entry per ImageId, read by
        /// GetMlwImageRequests and GetImageServerMediaList, and replaced by an empty list in
        /// ResetImagesToReport.
        /// </summary>
        protected List<ImagePictureReport> _imagesPicturesToReport = new List<ImagePictureReport>(); 

        /// <summary>
        /// Runs a count query on every read, so each CreateFieldDatasElement call in 2020 mode
        /// queries the database; when the service cannot be resolved, the lifted comparison of null
        /// with 0 yields false.
        /// </summary>
        protected bool UseMF => Resolver.Resolve<IFieldDataDatabaseService>()?.ExecuteScalar<int>(
            @"select count(*) from FD_Form where IsMFForm = 1") > 0;

        /// <summary>
        /// These services are resolved once here; IRoute and other services are resolved later, at
        /// the time of each call, through Resolver or Container.
        /// </summary>
        public RequestBuilder(IUnityContainer container)
        {
            Container = container;
            Config = Container.Resolve<IConfiguration>();
            Logger = Container.Resolve<ILoggerService>();
            DeviceInfo = Container.Resolve<IDeviceInfo>();
            DbService = Container.Resolve<IRoutingDatabaseService>();
            AppInfo = Container.Resolve<IApplicationInfo>();
            FdSqlService = Container.Resolve<IFieldDataSqlService>();
        }

        /// <summary>
        /// Turns each queued image into an ImageRequest without removing it from the queue; an
        /// empty queue gives an empty list.
        /// </summary>
        public List<ImageRequest> GetMlwImageRequests()
        {
            var requests = new List<ImageRequest>();

            if (_imagesPicturesToReport.Any())
            {
                // Build image requests.
                _imagesPicturesToReport.ForEach(ipr =>
                {
                    var request = BuildImageFieldDataRequest(ipr);
                    requests.Add(request);
                });
            }

            return requests;
        }

        /// <summary>
        /// Converts each queued hex string back to bytes and pairs it with the ImageId that was
        /// computed when the image was queued.
        /// </summary>
        public List<ImageServerMedia> GetImageServerMediaList()
        {
            var ismList = new List<ImageServerMedia>();

            if (_imagesPicturesToReport.Any())
            {
                _imagesPicturesToReport.ForEach(ipr =>
                {
                    var media = new ImageServerMedia(HexUtil.HexStringToBytes(ipr.Field.Image), ipr.Field.ImageId);
                    ismList.Add(media);
                });
            }

            return ismList;
        }

        /// <summary>
        /// Builds the message element for an image or signature value and queues it for sending. A
        /// new element is returned on every call, but when an entry with the same ImageId is
        /// already queued no second entry is added, so the owner and parent of the first one are
        /// kept.
        /// </summary>
        protected MessageFieldElement AddImageToReport(string ownerDbId, IFieldDataValue fdVal, IFieldDataField field = null, int sequence = 0, bool followUp = false, MessageFieldElement parentField = null)
        {
            var imageToSend = GetImageToSend(fdVal, field);
            var imageBytes = imageToSend.image;
            var isStopPhoto = imageToSend.isStopPhoto;
            var img = HexUtil.BytesToHexString(imageBytes);

            var mfe = new MessageFieldElement()
            {
                TStamp = fdVal.TStamp,
                Label = fdVal.Label,
                Image = img,
                ImageId = ImageServerMedia.GenerateImageId(imageBytes),
                FId = GetMessageFId(field),
                Name = field?.Name,
                Type = field?.Type,
                Seq = sequence,
                IsStopPhoto = isStopPhoto,
                RFields = new List<MessageRepeatableFieldElement>(),
                Childs = new List<MessageFieldElement>()
            };

            if (!_imagesPicturesToReport.Any(i => i.Field.ImageId == mfe.ImageId))
            {
                var ipr = new ImagePictureReport();
                // With an empty owner db id GetOwnerData returns at once, leaving the owner fields
                // at their defaults.
                GetOwnerData(ownerDbId, ref ipr);
                ipr.Field = mfe;
                // The parent link is kept only for follow-up fields, which ProcessFDValue passes
                // with followUp set and its own element as parent.
                if (followUp && parentField != null)
                {
                    ipr.ParentField = parentField;
                }

                _imagesPicturesToReport.Add(ipr);
            }

            return mfe;
        }

        /// <summary>
        /// Looks up the stored image by the value's Value. Bytes stay null when no record exists or
        /// its image is empty, while the stop-photo flag still comes from a found record. Fields
        /// whose Type contains "signature" in any letter case get their bytes rescaled before
        /// sending.
        /// </summary>
        public (byte[] image, bool isStopPhoto) GetImageToSend(IFieldDataValue fdVal, IFieldDataField field)
        {
            byte[] imageBytes = null;
            var fdImage = FdSqlService.GetFieldDataImage(fdVal.Value);
            if (fdImage != null)
            {
                if (fdImage.Image?.Length > 0)
                {
                    imageBytes = fdImage.Image;
                    if (field?.Type?.ToLower().Contains("signature") ?? false)
                    {
                        imageBytes = SignatureScalingUtil.ScaleSignatureImage(imageBytes);
                    }
                }
            }

            return (imageBytes, fdImage?.IsStopPhoto ?? false);
        }
        /// <summary>
        /// TrySendImagePictures calls this after a send; other callers can use it to drop queued
        /// images.
        /// </summary>
        public void ResetImagesToReport()
        {
            _imagesPicturesToReport = new List<ImagePictureReport>();
        }

        /// <summary>
        /// LCode is sent as text, e.g. 2 for a job-owned image becomes "2". RouteId is null when no
        /// IRoute can be resolved.
        /// </summary>
        protected ImageRequest BuildImageFieldDataRequest(ImagePictureReport ipr)
        {
            var img = new ImageElement()
            {
                ParentId = ipr.ParentId,
                OwnerId = ipr.OwnerId,
                StopId = ipr.StopId,
                LCode = ipr.LCode.ToString(),
                ImageId = ipr.Field.ImageId,
                HexImage = ipr.Field.Image,
                FieldId = ipr.Field.FId,
                CaptureTime = ipr.Field.TStampXml,
                IsStopPhoto = ipr.Field.IsStopPhoto
            };

            // The label is sent only for stop photos in 2020 mode.
            if (Config.Is2020Mode && ipr.Field.IsStopPhoto)
            {
                img.Label = ipr.Field.Label;
            }

            var req = new ImageRequest()
            {
                RouteId = Resolver.Resolve<IRoute>()?.RouteId,
                Image = img
            };

            return req;
        }

        /// <summary>
        /// Reads the container registration named "Odometers" and returns its last value formatted
        /// as text, or null when the list is missing or empty.
        /// </summary>
        protected string GetLastOdometer()
        {
            var odometers = (List<double>)Container.Resolve(typeof(List<double>), "Odometers");
            if (odometers != null && odometers.Count > 0)
            {
                return odometers.Last().ToString();
            }

            return null;
        }

        /// <summary>
        /// Chooses forms by job status. A complete job adds "On_Complete" only when service time is
        /// captured on completion, always adds "On_ManualComplete", and adds its items' forms.
        /// Missed and skipped jobs add only their own forms, an exception adds job and item forms,
        /// and any other status adds nothing.
        /// </summary>
        protected void GetJobFd(Job job, List<MessageFieldDatasElement> elemntList)
        {
            var ret = new List<MessageFieldDatasElement>();
            switch (job.Status)
            {
                case RoutingStatus.COMPLETE:
                    {
                        if (Config.JobServiceTime == CaptureJobServiceTime.OnCompleteJob)
                        {
                            AddJobElements("On_Complete", job, ret);
                        }

                        AddJobElements("On_ManualComplete", job, ret);
                        if (job.HasItems)
                        {
                            job.Items.ForEach(item =>
                            {
                                GetItemFd(item, ret);
                            });

                        }

                        break;
                    }
                case RoutingStatus.MISSED:
                    {
                        AddJobElements("On_Miss", job, ret);
                        break;
                    }
                case RoutingStatus.SKIP:
                    {
                        AddJobElements("On_Skip", job, ret);
                        break;
                    }
                case RoutingStatus.EXCEPTION:
                    {
                        AddJobElements("On_Exception", job, ret);
                        if (job.HasItems)
                        {
                            job.Items.ForEach(item =>
                            {
                                GetItemFd(item, ret);
                            });
                        }

                        break;
                    }
            }

            if (ret.Any())
            {
                elemntList.AddRange(ret);
            }
        }

        /// <summary>
        /// A reconcile job without dependencies is looked up by its parent stop's type instead of
        /// its job type. Each action is queried twice, as given and as its summary action, and the
        /// main elements are added first.
        /// </summary>
        protected void AddJobElements(string action, Job job, List<MessageFieldDatasElement> fdeList)
        {
            var jobType = job.IsReconcileJob && !job.HasDependencies ? job.ParentStop.StopType : job.JobType;

            var fde = CreateFieldDatasElement(action, RouteLevel.Job, jobType, job.Id, job.JobId, job.ParentStop.StopId, null);
            var summaryElems = CreateFieldDatasElement(
                FormActions.ToSummaryFormAction(action), 
                RouteLevel.Job, jobType, job.Id, job.JobId, job.ParentStop.StopId, null);

            if (fde.Any()) { fdeList.AddRange(fde);  }
            if (summaryElems.Any()) { fdeList.AddRange(summaryElems); }
        }

        /// <summary>
        /// Route-level forms use StopTypes.NONE and have no parent id.
        /// </summary>
        protected List<MessageFieldDatasElement> CreateRouteFd(string formActions, IRoute route)
        {
            return CreateFieldDatasElement(
                formActions, 
                RouteLevel.Route, StopTypes.NONE, route.Id, route.RouteId, null);
        }

        /// <summary>
        /// Each of these four actions is also queried as its summary action, so one item can cause
        /// up to eight form lookups.
        /// </summary>
        protected void GetItemFd(Item item, List<MessageFieldDatasElement> elemntList)
        {
            AddItemElements("On_Complete", item, elemntList);
            AddItemElements("On_ManualComplete", item, elemntList);
            AddItemElements("On_Exception", item, elemntList);
            AddItemElements("On_MeasureChange", item, elemntList);
        }

        /// <summary>
        /// An item without a parent job adds nothing.
        /// </summary>
        protected void AddItemElements(string action, Item item, List<MessageFieldDatasElement> elemntList)
        {
            if (item.ParentJob != null)
            {
                // Only the main action uses the derived job type. The summary action below is
                // queried with StopTypes.NONE.
                var jobType = item.ParentJob.IsReconcileJob && !item.ParentJob.HasDependencies ? item.ParentStop.StopType : item.ParentJob.JobType;
                AddRange(elemntList, CreateFieldDatasElement(action, RouteLevel.Item, jobType, item.Id, item.ItemId, item.ParentJob.JobId));

                AddRange(elemntList, CreateFieldDatasElement(
                    FormActions.ToSummaryFormAction(action), RouteLevel.Item, StopTypes.NONE, item.Id, item.ItemId, item.ParentJob.JobId));
            }
        }

        protected void AddRange(List<MessageFieldDatasElement> elementList, List<MessageFieldDatasElement> listToAdd)
        {
            elementList.AddRange(listToAdd);
        }


        /// <summary>
        /// Looks forms up by workflow id when one is given, otherwise by purpose. Unlike
        /// CreateFieldDatasElement, it neither converts the action nor closes open form instances.
        /// </summary>
        protected List<MessageFieldDatasElement> CreateMobileFormElement(string formAction, RouteLevel level, string ownerDbId, string ownerId, string parentId, string purposeId = null, string workflowId = null)
        {
            var forms = new List<IFieldDataForm>();
            if (string.IsNullOrEmpty(workflowId))
            {
                forms = FdSqlService.GetFieldDataForms(formAction, level, ownerId, purposeId);
            }
            else
            {
                forms = FdSqlService.GetFormsByWorkflowId(formAction, level, ownerId, workflowId);
            }
            return CreateFormElements(forms, level, ownerDbId, ownerId, parentId);
        }

        protected List<MessageFieldDatasElement> CreateFieldDatasElement(
            string formAction, RouteLevel level, StopTypes stopType, 
            string ownerDbId, string ownerId, string parentId, string formName = null)
        {
            //get MF formaction
            if (Config.Is2020Mode && !UseMF)
            {
                // In 2020 mode, when no MF form exists, the action name is converted according to
                // the owner found by its db id on the current route.
                var r = EntityUtil.GetOwnerById(Resolver.Resolve<IRoute>(), ownerDbId, out _);
                formAction = MobileFormActions.ConvertToFDAction(formAction, r);
            }

            List<IFieldDataForm> forms = null;

            // With a form name only that one form is used; if it is not found, forms stays null
            // and CreateFormElements returns an empty list.
            if (formName == null)
            {
                forms = FdSqlService.GetFieldDataForms(formAction, level, stopType, ownerDbId);
            }
            else
            {
                var form = FdSqlService.GetFieldDataFormByName(formAction, level, stopType, ownerDbId, formName);
                if (form != null)
                {
                    forms = new List<IFieldDataForm>();
                    forms.Add(form);
                }
            }

            // Open form instances of this owner are marked closed on every call, even when no
            // forms were found.
            FDFormInstanceUtil.UpdateInstances(
                FDFormInstanceUtil.GetFormInstances(ownerId, null, FDFormInstanceType.Form, FormState.Open), 
                FormState.Closed);

            return CreateFormElements(forms, level, ownerDbId, ownerId, parentId);
        }

        /// <summary>
        /// Makes one element per form and keeps it only when pruning leaves at least one field or
        /// repeatable group.
        /// </summary>
        protected List<MessageFieldDatasElement> CreateFormElements(List<IFieldDataForm> forms, RouteLevel level, string ownerDbId, string ownerId, string parentId)
        {
            var ret = new List<MessageFieldDatasElement>();

            if (forms == null || !forms.Any())
            {
                return ret;
            }

            forms.ForEach(form =>
            {
                var fdEl = new MessageFieldDatasElement
                {
                    RouteLevel = level,
                    OwnerId = ownerId,
                    ParentId = parentId
                };

                if (Config.Is2020Mode)
                {
                    fdEl.FormId = form.FormId;
                }

                var fields = new List<MessageFieldElement>();
                var rFields = new List<MessageRepeatableFieldElement>();

                form.Fields
                    .Where(f =>  !f.ReadOnly && !f.IsType("label"))
                    .ForEach(field =>
                    {
                        // Because && binds tighter than ||, Repeatable alone is enough; otherwise
                        // a ValidateOn setting without VerifySingleItem also wraps the field's
                        // values in a repeatable group.
                        if (field.Repeatable || !string.IsNullOrEmpty(field.ValidateOn) && !field.VerifySingleItem)
                        {
                            var repeatableField = new MessageRepeatableFieldElement();
                            repeatableField.Fields = new List<MessageFieldElement>();
                            GetValueForField(field, repeatableField.Fields, ownerDbId);
                            if (repeatableField.Fields.Any()) { rFields.Add(repeatableField); }
                        }
                        else
                        {
                            GetValueForField(field, fields, ownerDbId);
                        }
                    });

                if (fields.Any()) { fdEl.Fields = fields; }
                if (rFields.Any()) { fdEl.RFields = rFields; }

                // The non-short-circuit | makes both prunings run, so the repeatable groups are
                // cleaned even when the plain fields already have content. An empty fields list or
                // a null RFields yields false.
                if (RemoveInvalidChildren(fields) | RemoveInvalidRfields(fdEl.RFields))
                { 
                    ret.Add(fdEl);
                }
            });

            return ret;
        }

        /// <summary>
        /// Removes each repeatable group whose children and fields both prune to empty and returns
        /// true if any group survives. Because || short-circuits, a group's Fields are pruned only
        /// when its Childs come out empty.
        /// </summary>
        private bool RemoveInvalidRfields(List<MessageRepeatableFieldElement> rFields)
        {
            var ret = false;
            if (rFields == null)
            {
                return ret;
            }

            var invalidRfields = new List<MessageRepeatableFieldElement>();
            foreach (var tr in rFields)
            {
                if (RemoveInvalidChildren(tr.Childs) || RemoveInvalidChildren(tr.Fields))
                {
                    ret = true;
                }
                else
                {
                    invalidRfields.Add(tr);
                }
            }

            // Removal happens after the loop because the list cannot change while it is being
            // enumerated.
            invalidRfields.ForEach(tr => rFields.Remove(tr));
            return ret;
        }

        /// <summary>
        /// Non-image elements always count as content. For image-based elements Value is cleared as
        /// a side effect, and the element counts when a child, a repeatable group's child or its
        /// own ImageId is present.
        /// </summary>
        private bool ContainsTextField(MessageFieldElement element)
        {
            if (!element.HasImageBase)
            {
                return true;
            }

            element.Value = null;
            if (element.Childs.Any(ch => ContainsTextField(ch)))
            {
                return true;
            }

            if (element.RFields.Any(rf => rf.Childs.Any(rfch => ContainsTextField(rfch))))
            {
                return true;
            }

            return !string.IsNullOrEmpty(element.ImageId);
        }

        /// <summary>
        /// Works bottom-up: first each child's repeatable groups are pruned, then a child whose own
        /// children prune to empty has them cleared, and finally children without content are
        /// removed. For example, an image child without an ImageId or content below it is dropped.
        /// Returns whether any child remains.
        /// </summary>
        private bool RemoveInvalidChildren(List<MessageFieldElement> childs)
        {
            if (childs == null)
            {
                return false;
            }

            // Process children's repeatables
            childs.ForEach(ch =>
            {
                RemoveInvalidRfields(ch.RFields);
            });

            // Process children
            childs.Where(ch => !RemoveInvalidChildren(ch.Childs))
                .ForEach(ch => ch.Childs.Clear());

            // Remove invalid children
            childs.RemoveAll(ch => !ContainsTextField(ch));

            return childs?.Any() == true;
        }

        /// <summary>
        /// Non-image values are split on ';' into value and quantity: "ABC;3" gives Value "ABC" and
        /// Qty "3", and "ABC" gives Qty "1". Qty stays null for values with follow-up fields and
        /// for VerifySingleItem fields.
        /// </summary>
        private MessageFieldElement ProcessFDValue(IFieldDataValue fdValue, IFieldDataField field, string ownerDbId, int sequence, bool followUp = false, MessageFieldElement parentField = null)
        {
            MessageFieldElement fld = null;

            if (field.HasImageBase) // Image or Signature
            {
                fld = AddImageToReport(ownerDbId, fdValue, field, sequence, followUp, parentField);
            }
            else
            {
                var qty = fdValue.Value.Split(';');

                fld = new MessageFieldElement
                {
                    FId = GetMessageFId(field),
                    Name = field.Name,
                    TStamp = fdValue.TStamp,
                    Value = qty[0],
                    Qty = fdValue.FollowUpField != null || field.VerifySingleItem ? null : qty.Length < 2 ? "1" : qty[1],
                    RFields = new List<MessageRepeatableFieldElement>(),
                    Childs = new List<MessageFieldElement>(),  // needed for following up field children of items
                    Type = field.Type,
                    Seq = sequence
                };
            }

            if (field.IsType("scan"))
            {
                // A scanned value is reported as Scan and an unscanned one as Manual.
                fld.Mode = fdValue.Scanned ? ServiceMode.Scan : ServiceMode.Manual;
            }

            // Follow-up fields become children or repeatable groups of this element, with this
            // element passed as the parent, so images queued from them record it.
            if (fdValue.FollowUpField != null && fdValue.FollowUpField.Fields.Any())
            {
                fdValue.FollowUpField.Fields.ForEach(ff =>
                {
                    if (ff.Repeatable)
                    {
                        var repeatableField = new MessageRepeatableFieldElement();
                        repeatableField.Childs = new List<MessageFieldElement>();
                        GetValueForField(ff, repeatableField.Childs, ownerDbId, true, fld);
                        if (repeatableField.Childs.Any()) { fld.RFields.Add(repeatableField); }
                    }
                    else
                    {
                        GetValueForField(ff, fld.Childs, ownerDbId, true, fld);
                    }
                });
            }

            return fld;
        }

        /// <summary>
        /// In 2020 mode a FieldId made only of digits, e.g. "123", is replaced by the field Name;
        /// with no field given the result is null.
        /// </summary>
        protected string GetMessageFId(IFieldDataField field)
        {
            if (Config.Is2020Mode && IsAllNumbers(field?.FieldId))
            {
                return field?.Name;
            }

            return field?.FieldId;
        }

        protected bool IsAllNumbers(string str)
        {
            if (str == null)
            {
                return false;
            }
            return allNumbersRegex.IsMatch(str);
        }

        protected void GetValueForField(IFieldDataField field, List<MessageFieldElement> elementList, string ownerDbId, bool followUp = false, MessageFieldElement parentField = null)
        {
            var fieldValues = FdSqlService.GetFieldDataValues(field.Id, ownerDbId);

            var seq = 0;
            fieldValues.Where(v => v != null && v.Value != "<none>" && !string.IsNullOrEmpty(v.Value))
                .ForEach(val =>
                {
                    var fld = ProcessFDValue(val, field, ownerDbId, seq, followUp, parentField);
                    if (fld != null)
                    {
                        elementList?.Add(fld.Clone()); seq++;
                    }
                });
        }

        /// <summary>
        /// Searches the route, then each stop, its jobs and their items in order, and the first
        /// match wins; LCode becomes 0, 1, 2 or 3 for route, stop, job or item. An item takes its
        /// job's ReconcileStopId when one is set. When nothing matches in 2020 mode, OwnerId
        /// becomes the db id itself, but a trip without stops returns before that fallback.
        /// </summary>
        protected void GetOwnerData(string dbOwner, ref ImagePictureReport ret)
        {
            if (string.IsNullOrEmpty(dbOwner)) { return; }

            var route = Container.Resolve<IRoute>();
            if (route.Id == dbOwner)
            {
                ret.OwnerId = route.RouteId;
                ret.LCode = 0;
                return;
            }

            var st = route.ServicedTrip;
            if (!st.HasStops)
            {
                return;
            }

            foreach (var stop in st.Stops)
            {
                if (stop.Id == dbOwner)
                {
                    ret.OwnerId = stop.StopId;
                    ret.StopId = stop.StopId;
                    ret.LCode = 1;
                    ret.ParentId = stop.ParentTrip.ParentRoute.RouteId;
                    ret.LocationKey = stop.LocationKey;
                    return;
                }

                if (stop.HasJobs)
                {
                    foreach (var job in stop.Jobs)
                    {
                        if (job.Id == dbOwner)
                        {
                            ret.OwnerId = job.JobId;
                            ret.StopId = job.ParentStop.StopId;
                            ret.ParentId = job.ParentStop.StopId;
                            ret.LCode = 2;
                            ret.LocationKey = job.ParentStop.LocationKey;
                            return;
                        }

                        if (job.HasItems)
                        {
                            var item = job.Items.FirstOrDefault(i => i.Id == dbOwner);
                            if (item != null)
                            {
                                ret.StopId = job.ReconcileStopId ?? item.ParentStop.StopId;
                                ret.OwnerId = item.ItemId;
                                ret.ParentId = item.ParentJob.JobId;
                                ret.LCode = 3;
                                ret.LocationKey = item.ParentStop.LocationKey;
                                return;
                            }
                        }
                    }
                }
            }
            
            if (Config.Is2020Mode)
            {
                ret.OwnerId = dbOwner;
            }

            return;
        }

        /// <summary>
        /// When all three coordinates are present, they are rounded to five decimals on the passed
        /// object itself, so the caller's position changes too; e.g. 47.1234567 becomes 47.12346. A
        /// null position is passed on to the factory unchanged.
        /// </summary>
        protected GpsElement CreateGPSLocation(IPositionEntity position)
        {
            if (position != null)
            {
                if (position.Altitude != null && position.Longitude != null && position.Latitude != null)
                {
                    var lat = position.Latitude.Value;
                    var lon = position.Longitude.Value;
                    var alt = position.Altitude.Value;

                    var tlat = Math.Round(lat, 5);
                    var tlon = Math.Round(lon, 5);
                    var talt = Math.Round(alt, 5);

                    position.Latitude = tlat;
                    position.Longitude = tlon;
                    position.Altitude = talt;
                }
            }

            return GpsElementFactory.Create(position);
        }

        /// <summary>
        /// Falls back to the default date-time string when there is no configuration or its stamp
        /// is empty.
        /// </summary>
        public static string GetMlConfigTimeStamp(IConfiguration config)
        {
            return config.MlConfiguration == null || string.IsNullOrEmpty(config.MlConfiguration.TStamp)
                ? DateTimeUtil.DefaultDateTimeString()
                : config.MlConfiguration.TStamp;
        }

        /// <summary>
        /// Matches one or more digits only, so an empty string is not treated as a number.
        /// </summary>
        static readonly Regex allNumbersRegex = new Regex(@"^\d+$");

        /// <summary>
        /// Sends image pictures if any and if they are not already sent.
        /// </summary>
        public bool TrySendImagePictures()
        {
            var result = false;

            // The image store is used only when it is enabled and 2020 mode is off; otherwise each
            // image is sent as its own message. The result is true when at least one image was
            // handed over, and an empty queue gives false.
            if (Config.UseImageStore && !Config.Is2020Mode)
            {
                var imageServerMediaList = GetImageServerMediaList();
                if (imageServerMediaList.Any())
                {
                    Logger.Information($"Sending media to image server -- count: {imageServerMediaList.Count}");
                    Resolver.Resolve<IUploadMediaService>().UploadMedias(imageServerMediaList);
                }

                result = imageServerMediaList.Any();
            }
            else
            {
                var imageRequests = GetMlwImageRequests();
                if (imageRequests.Any())  // there are media to send
                {
                    var comm = Resolver.Resolve<ICommunicator>();
                    Logger.Information($"Sending MLW image requests -- count: {imageRequests.Count}");
                    imageRequests.ForEach(request =>
                    {
                        comm.SendMessage(request);
                    });
                }

                result = imageRequests.Any();
            }

            if (result)
            {
                // Emptying the queue only after a send keeps the same images from being sent again
                // on the next call.
                ResetImagesToReport();
            }

            return result;
        }
    }
}
