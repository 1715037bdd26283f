/*
 * Opens field-data forms for routes, stops, jobs and items, and picks one of two paths for each:
 * mobile forms when the FD_Form table holds any row with IsMFForm = 1, and classic forms
 * otherwise. Before the mobile path, generic action names are translated by the
 * IdentifyMobileAction family, which can also chain a second form set after the first. The class
 * also lists and opens optional forms, checks whether forms exist for an action, and takes a photo
 * or imports an image file. Two static flags stop camera and image work from overlapping across
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.Interfaces;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Services;
using Ralbebex.Mobile.FieldData;
using Ralbebex.Mobile.FieldData.Constants;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Persistence.FieldData.Services;
using Ralbebex.Mobile.Routing.Interfaces;
using Unity;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.UiControls.Interfaces;
using Ralbebex.Mobile.SummaryForms;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.Routing;
using ServiceUtil = Ralbebex.Mobile.Ui.Helpers.ServiceUtil;
using Xamarin.Forms;
using Ralbebex.Mobile.Ui.Services;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class FieldDataUtil : ServiceUtil
    {
        /// <summary>
        /// Resolved once in the constructor and used to turn encrypted item names, job names and
        /// stop labels into the owner text shown on forms.
        /// </summary>
        private IFieldEncryptionService Decrypter;
        /// <summary>
        /// Stays null until HasMfForms is first read, then caches the answer for the life of this
        /// instance.
        /// </summary>
        private bool? hasMFForms;

        public FieldDataUtil(IUnityContainer container) : base(container)
        {
            Decrypter = container.Resolve<IFieldEncryptionService>();
        }

        public bool HasMfForms
        {
            get
            {
                // The query runs only once per instance. If the database service resolves to null,
                // the lifted comparison null > 0 is false, so false is cached and the query is
                // never retried.
                if (!hasMFForms.HasValue)
                    hasMFForms = Resolver.Resolve<IFieldDataDatabaseService>()?.ExecuteScalar<int>("select count(*) from FD_Form where IsMFForm = 1") > 0;
                return hasMFForms.Value;
            }
        }
        /// <summary>
        /// On the mobile path, forms open only when showPurposeForm is set, the item has a
        /// PurposeId, the translated action is a mobile action and data is not yet collected;
        /// otherwise onSubmit runs at once. On the classic path, an item with no ParentJob that is
        /// not a 2020-mode PalletSurrogate gets no forms, and neither callback is invoked.
        /// </summary>
        public async Task ShowItemFD(Item item, String actionStr, Action onSubmit, Action onBack = null, bool keepBusy = false, bool readOnly = false, string singleFormWithName = null, bool showPurposeForm = true)
        {
            var fdItem = item;
            var ownerId = fdItem.Id;
            if (HasMfForms)
            {
                // The action must be translated before the mobile-action test. For example,
                // "On_Complete" on a customer stop becomes "Service", and at a final depot it
                // becomes "Receive".
                IdentifyItemAction(ref actionStr, item);
                if (showPurposeForm && !string.IsNullOrEmpty(item.PurposeId) && FieldDataService.IdentifyMobileAction(actionStr) && !item.FieldDataCollected)
                {
                    await FieldDataService.ShowFieldDataMobileForms(actionStr, RouteLevel.Item, fdItem, ownerId, fdItem.PurposeId, onSubmit, onBack, item: fdItem, keepBusy: keepBusy);
                }
                else
                    onSubmit?.Invoke();
            }
            else
            {
                if (item.ParentJob != null || (Config.Is2020Mode && item is PalletSurrogate))
                {
                    // In 2020 mode, already collected data skips the forms but still lets the
                    // caller continue through onSubmit.
                    if (Config.Is2020Mode && item.FieldDataCollected)
                    {
                        Logger.Debug($"FD for item {item.ItemId} already has been collected");
                        onSubmit?.Invoke();
                        return;
                    }

                    // Uses the raw ItemId when the name is empty, and otherwise the decrypted
                    // ItemName.
                    var ownerInfo = string.IsNullOrEmpty(fdItem.ItemName) ? fdItem.ItemId : Decrypter.Decrypt(fdItem.ItemName);
                    // In 2020 mode a PalletSurrogate may have no ParentJob, so GetStopTypeForItem
                    // falls back to the parent stop's type.
                    var type = Config.Is2020Mode ? GetStopTypeForItem(item.ParentJob, item) : GetStopTypeForJob(item.ParentJob);
                    await FieldDataService.ShowFieldDataForms(actionStr, RouteLevel.Item, type, fdItem, ownerId, onSubmit, onBack, ownerInfo, readOnly, keepBusy, singleFormWithName: singleFormWithName);
                }
            }
        }

        public async Task ShowJobFD(Job job, String actionStr, Action onSubmit, Action onBack = null, bool readOnly = false, bool keepBusy = false, string singleFormWithName = null)
        {
            // A mobile action has no job-level forms, so the caller continues immediately.
            if (FieldDataService.IdentifyMobileAction(actionStr))
            {
                Logger.Information("T2020 mode don't have job level forms...");
                onSubmit?.Invoke();
                return;
            }

            string ownerInfo2 = string.IsNullOrEmpty(job.JobName) ? job.JobId : Decrypter.Decrypt(job.JobName);
            await FieldDataService.ShowFieldDataForms(actionStr, RouteLevel.Job, GetStopTypeForJob(job), job, job.Id, onSubmit, onBack, ownerInfo2, readOnly, keepBusy, singleFormWithName: singleFormWithName);
        }

        /// <summary>
        /// A reconcile job with no dependencies takes its parent stop's type; any other job uses
        /// its own JobType.
        /// </summary>
        private StopTypes GetStopTypeForJob(Routing.Model.Models.Job job)
        {
            return job.IsReconcileJob && !job.HasDependencies ? job.ParentStop.StopType : job.JobType;
        }

        private StopTypes GetStopTypeForItem(Job job, Item item)
        {
            return job == null ? item.ParentStop.StopType : GetStopTypeForJob(job);
        }

        /// <summary>
        /// For "On_Complete", the stop stays flagged busy until the user submits or backs out. The
        /// local continueWith may rewrite actionStr and retPgType and replace the submit callback,
        /// so it must run before the final await.
        /// </summary>
        public async Task ShowStopFD(Stop stop, String actionStr, Action onSubmit, Action onBack = null, bool readOnly = false, string singleFormWithName = null)
        {
            var onSubmitForm = onSubmit;
            var onBackForm = onBack;
            Type retPgType = null;

            if (actionStr == "On_Complete")
            {
                // Marks the stop busy while the completion forms are open; the wrapped submit and
                // back callbacks clear the flag.
                stop.StatusUpdateInProgress = true;
                onBackForm = () =>
                {
                    stop.StatusUpdateInProgress = false;
                    onBack?.Invoke();
                };
                onSubmitForm = () =>
                {
                    stop.StatusUpdateInProgress = false;
                    onSubmit?.Invoke();
                };
            }
            // Translates the action for the stop. The combined "Arrive Center plus Receive" is
            // split: the first form set opens under the arrive action, and its submit then runs
            // continueFunction, which opens the second set with the caller's original callbacks.
            void continueWith(Func<Task> continueFunction)
            {
                IdentifyMobileAction(ref actionStr, ref retPgType, stop);
                if (actionStr == "Arrive Center plus Receive")
                {
                    actionStr = HasMfForms ? "Arrive Center" : "On_Arrive";
                    // Replacing onSubmitForm here drops the busy-flag wrapper, which is harmless
                    // because this action only arises from "On_Arrive".
                    onSubmitForm = async () => { await continueFunction(); };
                }
            }

            if (HasMfForms)
            {
                // Example: a driver who can receive arrives at a final depot. "On_Arrive" becomes
                // "Arrive Center plus Receive", "Arrive Center" forms open first, and their submit
                // opens the "Receive-Begin" forms.
                continueWith(() => ShowFoodModeStopFD(stop, "Receive-Begin", onSubmit, onBack, null));
                await ShowFoodModeStopFD(stop, actionStr, onSubmitForm, onBackForm, retPgType);
            }
            else
            {
                // For an unload-cart completion, the owner text lists the decrypted labels of
                // every completed stop, joined as "A, B, C".
                var ownerInfo = Decrypter.Decrypt(stop.StopLabel);
                if (actionStr == "On_UnloadcartComplete")
                {
                    ownerInfo = string.Join(", ", Resolver.Resolve<UnloadCartUtil>().GetCompletedStops().Select(s => Decrypter.Decrypt(s.StopLabel)));
                }

                // Only at a 2020-mode final-depot arrival does the classic path translate the
                // action. There the combined action becomes "On_Arrive" and chains the "On_Begin"
                // forms. Any other translated name, such as "Receive-Begin" for a receiver-only
                // user, is converted back to a classic action.
                if (Config.Is2020Mode && stop.IsFinalDepot && actionStr == "On_Arrive")
                {
                    continueWith(() => FieldDataService.ShowFieldDataForms("On_Begin", RouteLevel.Stop, stop.StopType, stop, stop.Id, onSubmit, onBack, ownerInfo, readOnly, singleFormWithName: singleFormWithName));
                    if (actionStr != "On_Arrive")
                        actionStr = MobileFormActions.ConvertToFDAction(actionStr, stop);
                }

                await FieldDataService.ShowFieldDataForms(actionStr, RouteLevel.Stop, stop.StopType, stop, stop.Id, onSubmitForm, onBackForm, ownerInfo, readOnly, singleFormWithName: singleFormWithName);
            }
        }

        public async Task ShowFoodModeStopFD(Stop stop, String actionStr, Action onSubmit, Action onBack = null, Type returnPageType = null)
        {
            // Mobile forms are opened with purpose "0". The classic branch first converts the
            // mobile action name to a classic one.
            if (HasMfForms)
                await FieldDataService.ShowFieldDataMobileForms(actionStr, RouteLevel.Stop, stop, stop.Id, "0", onSubmit, onBack, returnPageType: returnPageType);
            else
                await FieldDataService.ShowFieldDataForms(MobileFormActions.ConvertToFDAction(actionStr, stop), RouteLevel.Stop, stop.StopType, stop, stop.Id, onSubmit, onBack);
        }

        /// <summary>
        /// Opens forms for a group of geo stops. After an "On_Complete" submit, it looks at the
        /// other stops in the first stop's GeoStops. If all of them are final or skipped,
        /// "On_GeoComplete" forms open for the finished ones together with the given stops;
        /// otherwise the caller continues. The list must be non-empty because First is called on
        /// it.
        /// </summary>
        public async Task ShowGeoFD(List<Stop> stops, String actionStr, Action onSubmit, Action onBack = null)
        {
            await FieldDataService.ShowFieldDataForms(actionStr, RouteLevel.Stop, stops, async () =>
            {
                if (actionStr.Equals("On_Complete"))
                {
                    var rightStops = stops.First().GeoStops.Where(s => !stops.Any(st => st.Id == s.Id));
                    // All is true for an empty sequence, so when the given stops cover every geo
                    // stop, the geo-complete forms always open.
                    if (rightStops.All(s => s.HasFinalStatus || s.Status == RoutingStatus.SKIP))
                    {
                        var geoStops = rightStops.Where(s => s.HasFinalStatus).Union(stops).Distinct();
                        await FieldDataService.ShowFieldDataForms("On_GeoComplete", RouteLevel.Stop, geoStops.ToList(), onSubmit, onBack);
                    }
                    else
                        onSubmit();
                }
                else
                {
                    onSubmit();
                }
            }, onBack);
        }

        public async Task ShowRouteFD(IRoute route, String actionStr, Action onSubmit, Action onBack = null, string workflowId = null, bool readOnly = false, string singleFormWithName = null)
        {
            if (HasMfForms)
            {
                Type retPageType = null;

                // On a Route, "On_StartOfTrip" becomes "Safety Inspection" when inspection is
                // enabled. An IRoute that is not a Route falls through every type check and keeps
                // its action unchanged.
                IdentifyMobileAction(ref actionStr, ref retPageType, route);
                await ShowRouteMobileForm(route, route.Id, actionStr, onSubmit, onBack, workflowId);
            }
            else
            {
                var ownerInfo = string.IsNullOrEmpty(route.Name) ? route.RouteId : route.Name;
                // In 2020 mode with inspection disabled there is nothing to show at start of trip,
                // so the caller continues.
                if (Config.Is2020Mode && !Config.EnableInspection && actionStr == "On_StartOfTrip")
                {
                    onSubmit?.Invoke();
                    return;
                }
                await FieldDataService.ShowFieldDataForms(actionStr, RouteLevel.Route, StopTypes.Common, route, route.Id, onSubmit, onBack, ownerInfo, readOnly, singleFormWithName: singleFormWithName);
            }
        }

        public async Task ShowRouteMobileForm(IRoute route, string ownerId, string actionStr, Action onSubmit, Action onBack = null, string workflowId = null)
        {
            // Mobile route forms use purpose "0". An action that is not a mobile action opens
            // nothing and continues through onSubmit.
            if (FieldDataService.IdentifyMobileAction(actionStr))
                await FieldDataService.ShowFieldDataMobileForms(actionStr, RouteLevel.Route, route, ownerId, "0", onSubmit, onBack, workflowId);
            else
                onSubmit?.Invoke();
        }

        public async Task ShowItemOptionalFieldData(string formName, Item item, String action = "On_None", Action onSubmit = null, bool singleFormOnly = false, string originalObjDbId = null)
        {
            // A missing item or job returns without calling onSubmit. The parent job's type
            // selects the forms.
            if (item == null || item.ParentJob == null)
                return;
            var ownerInfo = string.IsNullOrEmpty(item.ItemName) ? item.ItemId : Decrypter.Decrypt(item.ItemName);
            await ShowOptionalForms(RouteLevel.Item, item.ParentJob.JobType, item, formName, ownerInfo, action, onSubmit, singleFormOnly, originalObjDbId);
        }

        public async Task ShowJobOptionalFieldData(string formName, Job job, String action = "On_None", Action onSubmit = null, bool singleFormOnly = false, string originalObjDbId = null)
        {
            // A null job returns without opening forms or calling onSubmit.
            if (job == null)
                return;

            var ownerInfo = string.IsNullOrEmpty(job.JobName) ? job.JobId : Decrypter.Decrypt(job.JobName);
            await ShowOptionalForms(RouteLevel.Job, job.JobType, job, formName, ownerInfo, action, onSubmit, singleFormOnly, originalObjDbId);
        }

        public async Task ShowStopOptionalFieldData(string formName, Stop stop, String action = "On_None", Action onSubmit = null, bool singleFormOnly = false, string originalObjDbId = null)
        {
            // A null stop returns without opening forms or calling onSubmit. The decrypted stop
            // label is passed as the owner text.
            if (stop == null)
                return;

            await ShowOptionalForms(RouteLevel.Stop, stop.StopType, stop, formName, Decrypter.Decrypt(stop.StopLabel), action, onSubmit, singleFormOnly, originalObjDbId);
        }

        public async Task ShowRouteOptionalFieldData(string formName, Route route, String action = "On_None", bool singleFormOnly = false, string originalObjDbId = null)
        {
            // Route optional forms always use StopTypes.Common and take no submit callback.
            if (route == null)
                return;

            var ownerInfo = string.IsNullOrEmpty(route.Name) ? route.RouteId : route.Name;

            await ShowOptionalForms(RouteLevel.Route, StopTypes.Common, route, formName, ownerInfo, action, null, singleFormOnly, originalObjDbId);
        }

        /// <summary>
        /// Each of these name lookups returns an empty list for a null owner, or for an item
        /// without a ParentJob, instead of querying.
        /// </summary>
        public List<string> ItemOptionalFormNames(Item item)
        {
            if (item == null || item.ParentJob == null)
                return new List<string>();
            return GetOptionalFormNames(RouteLevel.Item, item.ParentJob.JobType, item.Id);
        }
        public List<string> JobOptionalFormNames(Job job)
        {
            if (job == null)
                return new List<string>();
            return GetOptionalFormNames(RouteLevel.Job, job.JobType, job.Id);
        }

        public List<string> StopOptionalFormNames(Stop stop)
        {
            if (stop == null)
                return new List<string>();

            return GetOptionalFormNames(RouteLevel.Stop, stop.StopType, stop.Id);
        }

        public List<string> RouteOptionalFormNames(Route route)
        {
            if (route == null)
                return new List<string>();
            return GetOptionalFormNames(RouteLevel.Route, StopTypes.Common, route.Id);
        }

        public List<string> GetOptionalFormNames(RouteLevel level, StopTypes type, string ownerId)
        {
            var result = new List<string>();
            // In 2020 mode, route-level optional forms are the "Activity" mobile forms rather than
            // the "On_None" classic forms.
            var forms = Config.Is2020Mode && level == RouteLevel.Route
                                ? GetActivityMobileForms(ownerId)
                                : GetOptionalForms(level, type, ownerId);
            if (!forms.Any())
                return result;

            forms.ForEach(f => result.Add(f.Name));
            return result;
        }

        public List<IFieldDataForm> GetOptionalForms(RouteLevel level, StopTypes type, string ownerId)
        {
            return Resolver.Resolve<IFieldDataSqlService>().GetFieldDataForms("On_None", level, type, ownerId, false, true);
        }

        public List<IFieldDataForm> GetActivityMobileForms(string ownerId)
        {
            return Resolver.Resolve<IFieldDataSqlService>().GetFieldDataForms("Activity", RouteLevel.Route, ownerId, "0");
        }

        /// <summary>
        /// originalObjDbId, when given, replaces the entity's Id as the owner key for the forms.
        /// </summary>
        async Task ShowOptionalForms(RouteLevel level, StopTypes type, GARVEVEX.Foundation.Core.Models.EntityBase obj, string formName, string ownerInfo, String action = "On_None", Action onSubmit = null, bool singleFormOnly = false, string originalObjDbId = null)
        {
            var objId = originalObjDbId ?? obj.Id;

            // The 2020 route branch sends the optional data under "On_None" on success and never
            // invokes onSubmit.
            if (Config.Is2020Mode && level == RouteLevel.Route)
            {
                await FieldDataService.ShowFieldDataMobileForms("Activity", RouteLevel.Route, obj, objId, "0",
                                                    onSubmitSuccessful: () => Routing.SendOptionalFieldData(obj, "On_None", formName), onBack: null);

                return;
            }

            await FieldDataService.ShowFieldDataForm(action, level, formName, type, obj, objId, () =>
            {
                // When singleFormOnly is set, the form opens read-only, so nothing is sent or
                // cleared. Otherwise the data is sent and the stored form cleared, so the next
                // opening starts empty. onSubmit runs in both cases.
                if (!singleFormOnly)
                {
                    Routing.SendOptionalFieldData(obj, action, formName);
                    FieldDataService.ClearFieldDataForm(action, level, formName, objId);
                }
                onSubmit?.Invoke();
            }, ownerInfo: ownerInfo, readOnly: singleFormOnly, singleFormOnly: singleFormOnly);
        }

        /// <summary>
        /// Like ShowOptionalForms, but opens an already loaded form object instead of looking one
        /// up by name.
        /// </summary>
        public async Task ShowFinishedOptionalForms(IFieldDataForm form, RouteLevel level, GARVEVEX.Foundation.Core.Models.EntityBase obj,
                    string formName, String action = "On_None", Action onSubmit = null, bool singleFormOnly = false, string originalObjDbId = null)
        {
            var objId = originalObjDbId ?? obj.Id;
            var itemName = string.Empty;
            string ownerInfo = string.Empty;
            // Derives a display name for each entity type in the same way as the owner text
            // elsewhere: the item or job name, falling back to its id, the decrypted stop label,
            // or the route name, falling back to RouteId.
            if (obj is Item item)
            {
                itemName = string.IsNullOrEmpty(item.ItemName)
                                ? item.ItemId
                                : Decrypter.Decrypt(item.ItemName);
            }
            else if (obj is Job job)
            {
                itemName = string.IsNullOrEmpty(job.JobName)
                    ? job.JobId
                    : Decrypter.Decrypt(job.JobName);
            }
            else if (obj is Stop stop)
            {
                itemName = Decrypter.Decrypt(stop.StopLabel);
            }
            else if (obj is Route route)
            {
                itemName = string.IsNullOrEmpty(route.Name) ? route.RouteId : route.Name;
            }

            if (Config.Is2020Mode && level == RouteLevel.Route)
            {
                await FieldDataService.ShowFieldDataMobileForms("Activity", RouteLevel.Route, obj, objId, "0",
                                                    onSubmitSuccessful: () => Routing.SendOptionalFieldData(obj, "On_None", formName), onBack: null);
                return;
            }

            await FieldDataService.ShowFieldDataForm(form, obj, objId, () =>
            {
                if (!singleFormOnly)
                {
                    Routing.SendOptionalFieldData(obj, action, formName);
                    FieldDataService.ClearFieldDataForm(action, level, formName, objId);
                }
                onSubmit?.Invoke();
            }, ownerInfo: ownerInfo, readOnly: singleFormOnly, singleFormOnly: singleFormOnly);
        }

        /// <summary>
        /// Tries Route, then Stop, then Item. Each handler returns false only when the object is
        /// not of its type, so the first matching type does the translation. Action strings that no
        /// handler recognises are left unchanged.
        /// </summary>
        public void IdentifyMobileAction(ref String actionStr, ref Type returnPageType, object statusObject)
        {
            if (!IdentifyRouteAction(ref actionStr, statusObject as Route))
                if (!IdentifyStopAction(ref actionStr, ref returnPageType, statusObject as Stop))
                    IdentifyItemAction(ref actionStr, statusObject as Item);
        }

        /// <summary>
        /// Returns true for any non-null Route, even when the action is left as it was, so the stop
        /// and item handlers are skipped.
        /// </summary>
        private bool IdentifyRouteAction(ref String actionStr, Route route)
        {
            if (route == null)
                return false;

            switch (actionStr)
            {
                case "On_StartOfTrip":
                    if (Config.EnableInspection)
                        actionStr = "Safety Inspection";
                    break;
            }
            return true;
        }

        private bool IdentifyStopAction(ref String actionStr, ref Type returnPageType, Stop stop)
        {
            if (stop == null)
                return false;

            switch (actionStr)
            {
                // Completing a start depot becomes "Depart Center" and returns to the stop list. A
                // final depot may become "Receive-End", and a customer stop becomes "Stop-Done".
                case "On_Complete":
                    if (stop.StopType == StopTypes.STARTDEPOT)
                    {
                        actionStr = "Depart Center";
                        returnPageType = typeof(StopListPage);
                    }
                    else if (stop.StopType == StopTypes.FINALDEPOT)
                        GetFinalDepotCompleteAction(ref actionStr);
                    else if (stop.IsCustomerStop)
                        actionStr = "Stop-Done";

                    break;
                // A final-depot arrival is chosen from the driver options. A customer stop becomes
                // "Stop-Begin", and any other stop keeps "On_Arrive".
                case "On_Arrive":
                    if (stop.StopType == StopTypes.FINALDEPOT)
                    {
                        GetFinalDepotArriveAction(ref actionStr);
                        break;
                    }
                    if (stop.IsCustomerStop)
                        actionStr = "Stop-Begin";
                    break;
            }

            return true;
        }

        private void GetFinalDepotArriveAction(ref string actionStr)
        {
            // Receiver-only users are checked first, so they get "Receive-Begin" even if
            // CanReceive is also set.
            var driverOptions = GetDriverOptions();
            if (driverOptions.UserIsReceiverOnly)
                actionStr = "Receive-Begin";
            else if (driverOptions.CanReceive)
                actionStr = "Arrive Center plus Receive";
            else
                actionStr = "Arrive Center";
        }

        private void GetFinalDepotCompleteAction(ref string actionStr)
        {
            // Without required reconciliation and receive rights, the action stays as passed in,
            // for example "On_Complete".
            if (Config.FinalDepotReconciliationRequired && GetDriverOptions().CanReceive)
                actionStr = "Receive-End";
        }

        private DriverOptions GetDriverOptions()
        {
            return Container.Resolve<IDriverOptionsService>().GetDriverOptions();
        }

        private bool IdentifyItemAction(ref String actionStr, Item item)
        {
            if (item == null)
                return false;

            // ParentStop is dereferenced without a check, so a non-null item must have one
            // whenever the action is a completion.
            var stop = item.ParentStop;
            switch (actionStr)
            {
                case "On_Complete":
                case "On_ManualComplete":
                    if (stop.IsCustomerStop)
                        actionStr = "Service";
                    else if (stop.StopType == StopTypes.FINALDEPOT)
                        actionStr = "Receive";
                    else if (stop.StopType == StopTypes.MultiStop)
                    {
                        // A multi-stop changes the action only when its ReconcileType is Delivery;
                        // otherwise the completion action passes through unchanged.
                        if (stop.ReconcileType == Ralbebex.Mobile.Core.Enums.ReconcileType.Delivery)
                            actionStr = "Receive";
                    }
                    break;
            }

            return true;
        }

        public bool JobDependentFDExist(Job job, String actionStr, bool dependent = false)
        {
            // A mobile action never has job-level forms, so the answer is false without querying.
            if (FieldDataService.IdentifyMobileAction(actionStr))
            {
                Logger.Information("T2020 mode does not have job level forms.");
                return false;
            }

            return FieldDataService.JobFdExists(actionStr, RouteLevel.Job, job.JobType, job.Id, dependent);
        }

        public bool ItemFDExist(Item item, String actionStr)
        {
            // Without a parent job there is no job type to query by, so the answer is false.
            return item.ParentJob != null && FieldDataService.ItemFdExists(actionStr, RouteLevel.Item, item.ParentJob.JobType, item.Id);
        }

        /// <summary>
        /// The item's forms for the action, as ItemFDExist finds them; an item with no job has
        /// none.
        /// </summary>
        public Task<List<Persistence.FieldData.Entities.FieldDataForm>> FDFormsForItemAsync(Item item, String actionStr)
        {
            return Task.Run(() => item.ParentJob == null
                ? new List<Persistence.FieldData.Entities.FieldDataForm>()
                : Resolver.Resolve<IFieldDataSqlService>().GetFieldDataForms(actionStr, RouteLevel.Item, item.ParentJob.JobType, item.Id)
                    .OfType<Persistence.FieldData.Entities.FieldDataForm>().ToList());
        }

        public bool ItemHasFDForm(Item item, String actionStr, string formName)
        {
            // Blocks the calling thread until the background query finishes. Names are compared
            // exactly, including case.
            return FDFormsForItemAsync(item, actionStr).Result.Any(f => f.Name == formName);
        }

        public bool RouteFDExist(IRoute route, String actionStr)
        {            
            return FieldDataService.RouteFDExists(actionStr, route.Id);
        }

        public bool ItemFDMFExist(Item item, String actionStr)
        {
            // A null action gives false without querying.
            return actionStr != null && FieldDataService.ItemFDMFExists(actionStr, RouteLevel.Item, item, item.Id, item.PurposeId, null, null, null, item);
        }
        private IMediaFile EnsureMediaFile(IMediaFile file)
        {
            // A null file, or one with an empty path, throws, so GetImageFileFromCamera logs the
            // failure and returns null.
            if (string.IsNullOrEmpty(file?.Path))
                throw new Exception("Image file path is null or empty.");
            return file;
        }

        /// <summary>
        /// The static lockCamera is shared by all instances. A call made while the camera is
        /// already open returns null at once, and the finally block always releases the lock after
        /// a capture attempt.
        /// </summary>
        public async Task<IMediaFile> GetImageFileFromCamera()
        {
            var mediaPicker = this.Container.ResolveOrNull<IMediaPicker>();
            IMediaFile file = null;

            if (!lockCamera)
            {
                lockCamera = true;

                try
                {
                    if (mediaPicker.IsCameraAvailable)
                    {
                        file = EnsureMediaFile(await mediaPicker.TakePhoto());

                        Logger.Information("Image is taken from camera. Path[" + file.Path + "]");
                    }
                    else
                    {
                        // With no camera available, an alert is shown and null is returned.
                        var alertDialog = new GARVEVEX.Foundation.Ui.Dialogs.AlertDialog
                        {
                            Message = Localization.GetString("Camera_Unavailable", false)
                        };
                        alertDialog.Show();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Warning("Camera - Image was not taken: " + ex.Message);
                }
                finally
                {
                    lockCamera = false;
                }
            }

            return file;
        }

        /// <summary>
        /// When another import is running, both outputs stay null and nothing is imported. The
        /// image is imported at Config.ImageResolution, and the source file is deleted afterwards
        /// unless removeFile is false.
        /// </summary>
        public void GetImageAndThumbFromFile(string filePath, out byte[] image, out byte[] thumb, bool removeFile = true)
        {
            image = null;
            thumb = null;
            try
            {
                if (!isImageAdding)
                {
                    isImageAdding = true;

                    // create image and thumb
                    var pictureService = Container.Resolve<IPictureService>();
                    pictureService.ImportImage(filePath, ref image, ref thumb, Config.ImageResolution, true, true);

                    if (removeFile)
                        pictureService.RemoveImageFile(filePath);
                    isImageAdding = false;
                }
            }
            catch (Exception ex)
            {
                // Resets the flag so that a failed import does not block later imports.
                isImageAdding = false;
                Logger.Error("Camera - Exception when getting image from file", ex);
            }
        }

        /// <summary>
        /// Static, so the guards apply across every FieldDataUtil instance, not per object.
        /// </summary>
        static bool lockCamera = false;
        static bool isImageAdding = false;
    }
}
