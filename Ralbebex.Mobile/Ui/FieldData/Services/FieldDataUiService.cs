/*
 * Runs the sequences of data-entry forms tied to an action, route level and owner. It reads the
 * forms through SqlService, evaluates their default values, and builds a view model and page for
 * one form at a time. Each page's submit callback validates the entries, advances the shared
 * FormIndex and shows the next form. When the list runs out, control passes to the summary forms
 * service or to ExitForms, which navigates back and runs the caller's callback. A geostop variant
 * shares each form across several stops and copies answers between them, and a mobile-form variant
 * picks an entry form and chains further pages by the key each page returns. FormIndex and
 * LastFormCount are shared by every sequence, so each entry point resets or reuses them before
 * showing its first page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralbebex.Mobile.Communication.Enums;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Core.Constants;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.FieldData.Constants;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Persistence.FieldData.Utils;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.MessageBuilders;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Scripts;
using Ralbebex.Mobile.Routing.Enums;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.SummaryForms.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Dialogs;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;
using Ralbebex.Mobile.Persistence.FieldData.Entities;
using Ralbebex.Mobile.Ui.Events;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Services;
using Ralbebex.Mobile.Ui.FieldData.Utils;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using Ralbebex.Mobile.Ui.FieldData.Views;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;

namespace Ralbebex.Mobile.Ui.FieldData.Services
{
    public partial class FieldDataUiService : IFieldDataUiService
    {
        
        /// <summary>
        /// Used to resolve the navigation object, view models, views and helpers; view models and
        /// views get their constructor arguments through parameter overrides.
        /// </summary>
        [Unity.Dependency] public IUnityContainer Container { get; set; }
        [Unity.Dependency] public IConfiguration Config { get; set; }
        [Unity.Dependency] public ILocalizationService Localization { get; set; }
        [Unity.Dependency] public ILoggerService Logger { get; set; }
        [Unity.Dependency] public IFieldDataSqlService SqlService { get; set; }
        [Unity.Dependency] public ISummaryFormsUiService SummaryService { get; set; }
        /// <summary>
        /// Resolved again on every access, unlike Navigation, which keeps its first resolution in
        /// _navigation.
        /// </summary>
        public IPageNavigation PageNavigation => Resolver.Resolve<IPageNavigation>();
        public FieldDataUtil FDUtil => Container.Resolve<FieldDataUtil>();
        /// <summary>
        /// Resolved once, when the instance is constructed, through the static Resolver rather than
        /// by property injection.
        /// </summary>
        private IEventUtil EventUtil = Resolver.Resolve<IEventUtil>();

        /// <summary>
        /// Raised through EventUtil with false just before a form page is shown and with true on
        /// back or exit, so listeners can switch the scanning view off and on around the forms.
        /// </summary>
        [Publishes("ScanViewStateChangeRequested", typeof(EventHandler<ScanViewStateChangeRequestEventArgs>))]
        public event EventHandler<ScanViewStateChangeRequestEventArgs> OnScanViewStateChangedRequest;

        /// <summary>
        /// Resolved on first use and cached in _navigation, so every push and pop works on the same
        /// navigation object.
        /// </summary>
        protected INavigation Navigation => _navigation ?? (_navigation = Container.Resolve<INavigation>());
        /// <summary>
        /// Computed once and cached in _animatedPages: it starts as true and only the Android
        /// branch sets it to false, so on Android pushes and pops run without animation, and on iOS
        /// and other platforms they animate.
        /// </summary>
        private bool AnimatedPages
        {
            get
            {
                if (!_animatedPages.HasValue)
                {
                    _animatedPages = true;
                    ExtDevice.OnPlatform(iOS: null, Android: () => _animatedPages = false, Others: null);
                }
                return _animatedPages.Value;
            }
        }

        // Keep track of FieldData forms index for navigation thru forms
        private int FormIndex { get; set; }
        // Keep track of number of FieldData forms for navigation thru forms
        private int LastFormCount { get; set; }


        /// <summary>
        /// Never lets the index go below zero. Read-only back navigation and the summary-form
        /// cancel cleanup both call it to step back one form.
        /// </summary>
        public void DecrementFormIndex()
        {
            if (FormIndex > 0)
                FormIndex -= 1;
        }

        /// <summary>
        /// True when the top page of the navigation stack is not a custom data page, meaning the
        /// form pages have already been left. ExitForms and the mobile back handling both rely on
        /// it.
        /// </summary>
        public bool HasExitedForms => !FdNavUtil.IsCustomDataPage(Navigation.NavigationStack.ToList().LastOrDefault());
        private INavigation _navigation;
        private bool? _animatedPages;

        /// <summary>
        /// Replaces each field's Default in place with the result of evaluating it against the
        /// owner. It must run before the view models are built, because they read the already
        /// evaluated default.
        /// </summary>
        private void PreProcessFormFields(IEnumerable<IFieldDataForm> forms, object context)
        {
            var extractor = Container.Resolve<PropertyExtractor>();
            foreach (var form in forms)
            {
                foreach (var field in form.Fields)
                {
                    // The cast to dynamic makes the overload of SafeEvaluateExpression be chosen
                    // at run time from the owner's actual type. The delegate yields the field's
                    // current default.
                    field.Default = extractor.SafeEvaluateExpression(field.Default, (dynamic)context, new Func<object>(() => field.Default));
                }
            }
        }

        /// <summary>
        /// Main entry for a form sequence. It fetches the forms, optionally filters them by item
        /// condition or name, resets FormIndex and hands off to ShowFdForm. Later forms are then
        /// shown by the submit callbacks. Exceptions are logged and thrown again to the caller.
        /// </summary>
        public async Task ShowFieldDataForms(string action, RouteLevel level, StopTypes stopType, object owner, string ownerId,
            Action onSubmitSuccessful, Action onBack = null, string ownerInfo = null, bool readOnly = false, bool keepBusy = false, 
            bool sfPresented = false, bool noSummaryFormsFound = false, string singleFormWithName = null)
        {
            try
            {
                // Bail early
                if (await NoAction(action, onSubmitSuccessful, noSummaryFormsFound))
                    return;

                // In 2020 mode with an Item owner, the query is made with the same final flag as
                // OnGeoComplete. Forms whose ConditionExpression evaluates false for that item are
                // then removed.
                bool itemConditionFilter = Config.Is2020Mode && owner is Item;
                // Get FD form(s)
                var forms = SqlService.GetFieldDataForms(action, level, stopType, ownerId, action.Equals(FormActions.OnGeoComplete) || itemConditionFilter );

                // The helper is resolved once for each form checked. RemoveAll changes the list
                // returned by the query in place.
                if (itemConditionFilter)
                    forms.RemoveAll(f => !Resolver.Resolve<ConditionExpressionHelper>().ProcessConditionExprForItem(owner as Item, f.ConditionExpression));

                //Track Feature : FormIfTripExceeded
                if (action.Equals(FormActions.OnExceedTripDistance) && forms != null && forms.Any())
                {
                    Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_TRIP_MAX_DIST);
                }

                // Defaults are evaluated for every fetched form, before the optional name filter,
                // so forms that are later filtered out are evaluated too.
                PreProcessFormFields(forms, owner);

                LogFdInfo(forms, action, level, stopType, readOnly ? $"(read-only)" : "");

                // If no forms found, just bail
                if (readOnly && (forms is null || !forms.Any()))
                {
                    await Task.Yield();
                    return;
                }

                // Keeps only forms with exactly this Name. If none match, the list is empty and
                // ShowFdForm exits at once, because singleFormOnly is then true.
                if (!string.IsNullOrEmpty(singleFormWithName))
                    forms = forms.Where(f => f.Name == singleFormWithName).ToList();

                // When noSummaryFormsFound is true the index is left as it is rather than
                // restarted at the first form.
                if (!noSummaryFormsFound)
                    FormIndex = 0;

                 await ShowFdForm(forms, action, level, stopType, owner, ownerId, onSubmitSuccessful, onBack, 
                        ownerInfo, readOnly, keepBusy, sfPresented, singleFormOnly: !string.IsNullOrEmpty(singleFormWithName));
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "FD - exception:");
                throw ex;
            }
        }

        /// <summary>
        /// With dependent false, the answer is whether any form exists. With dependent true, it is
        /// whether any field of any form already has a stored non-null value. For example, a form
        /// whose only value is null gives false.
        /// </summary>
        public bool JobFdExists(string action, RouteLevel level, StopTypes stopType, string ownerId, bool dependent = false)
        {
            if (action == null)
                return false;
            var forms = SqlService.GetFieldDataForms(action, level, stopType, ownerId, action.Equals(FormActions.OnGeoComplete));
            if (!dependent)
                return forms != null && forms.Any();
            foreach (var form in forms)
            {
                if (form.Fields.Any(field => field.FieldValues.Any(value => value.Value != null)))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// In 2020 mode the action may be rewritten, through the ref argument, by
        /// FDUtil.IdentifyMobileAction before the query. The result is true only if some field of
        /// some form has a non-null stored value.
        /// </summary>
        public bool StopFDCollected(string action, Stop stop)
        {
            if (action == null)
                return false;
            if (Config.Is2020Mode)
            {
                Type type = null;
                FDUtil.IdentifyMobileAction(ref action, ref type, stop);
            }
            var forms = SqlService.GetFieldDataForms(action, RouteLevel.Stop, stop.StopType, stop.Id, action.Equals(FormActions.OnGeoComplete));
            if (forms != null && forms.Any())
                return forms.Any(f => f.Fields.Any(field => field.FieldValues.Any(value => value.Value != null)));
            return false;
        }

        /// <summary>
        /// Same query as JobFdExists but only reports whether any form exists.
        /// </summary>
        public bool ItemFdExists(string action, RouteLevel level, StopTypes stopType, string ownerId)
        {
            if (action == null)
                return false;
            var forms = SqlService.GetFieldDataForms(action, level, stopType, ownerId, action.Equals(FormActions.OnGeoComplete));
            return forms != null && forms.Any();
        }

        /// <summary>
        /// Route-level check, so the stop type is NONE and no geo-complete flag is passed.
        /// </summary>
        public bool RouteFDExists(string action, string ownerId)
        {
            if (action == null)
                return false;
            var forms = SqlService.GetFieldDataForms(action, RouteLevel.Route, StopTypes.NONE, ownerId);
            return forms != null && forms.Any();
        }


        /// <summary>
        /// With a workflowId, the forms come from the workflow query. Otherwise they are looked up
        /// by purpose, and the answer is false when GetFirstMobileFDForm finds no usable entry
        /// form, for example when an alternate entry point names "&lt;NONE&gt;". That call may also
        /// remove StopBegin forms from the list.
        /// </summary>
        public bool ItemFDMFExists(string action, RouteLevel level, object owner, string ownerId, string purposeId,
            Action onSubmitSuccessful, Action onBack = null, string workflowId = null, Item item = null)
        {
            if (action == null)
                return false;
            List<IFieldDataForm> forms = null;
            if (workflowId != null)
            {
                forms = SqlService.GetFormsByWorkflowId(action, level, ownerId, workflowId);
                Logger.Information($"FD - Found {(forms is null ? 0 : forms.Count)} forms for Action \"{action}\" Level \"{level}\" WorkflowId \"{workflowId}\".");
            }
            else
            { 
                forms = SqlService.GetFieldDataForms(action, level, ownerId, purposeId);
                Logger.Information($"FD - Found {(forms is null ? 0 : forms.Count)} forms for Action \"{action}\" Level \"{level}\" PurposeId \"{purposeId}\".");

                if (forms.Any() && GetFirstMobileFDForm(purposeId, forms, item) is null)
                    return false;
            }
            return forms != null && forms.Any();
        }

        /// <summary>
        /// Writes one information line with the form count, where a null list counts as 0, and the
        /// lookup keys.
        /// </summary>
        private void LogFdInfo(List<IFieldDataForm> forms, string action, RouteLevel level, StopTypes stopType,string other = "")
        {
            var numFormsFound = forms is null ? 0 : forms.Count;
            Logger.Information($"FD - Found {numFormsFound} forms for Action \"{action}\" Level \"{level}\" StopType \"{stopType}\" {other}");
        }

        /// <summary>
        /// True when forms are available now, or when an earlier sequence stored a count in
        /// LastFormCount before handing off to summary forms. ExitForms sets that count back to
        /// zero.
        /// </summary>
        private bool IsPresented(List<IFieldDataForm> forms) => (forms != null && forms.Any()) || LastFormCount > 0;


        /// <summary>
        /// Shows forms[FormIndex] and gives its page a submit callback that increments FormIndex
        /// and calls this method again. The sequence therefore ends when the index reaches
        /// forms.Count, and control then passes to summary forms or ExitForms.
        /// </summary>
        private async Task ShowFdForm(List<IFieldDataForm> forms, string action, RouteLevel level, StopTypes stopType, object owner, string ownerId,
          Action onSubmitSuccessful, Action onBack = null, string ownerInfo = null, bool readOnly = false, bool keepBusy = false,
          bool sfPresented = false, bool singleFormOnly = false)
        {
            // Captured once, so the back action and ExitForms use the state as it was when this
            // form was shown.
            bool presented = (IsPresented(forms) || sfPresented);

            // Back on the first form leaves the forms. On a later form only read-only mode steps
            // the index back; in editable mode the index is left unchanged.
            var back = new Action(() => {
                if (FormIndex == 0)
                    ExitForms(onBack, back: true, presented: presented, keepBusy: keepBusy, sfPresent: sfPresented);
                else
                {
                    if (readOnly)
                        DecrementFormIndex();
                }
            });

            // Lazily yields the positions in forms whose Name matches a draft user form instance
            // of the owner. For example, forms [A, B, C] with a draft named C yield 2.
            IEnumerable<int> DraftFormIndexes()
            {
                var draftNames = FDFormInstanceUtil.GetFormInstances(owner, FDFormInstanceType.User, FormState.Draft).Select(d => d.FormName).ToList();
                var formNames = forms.Select(f => f.Name).ToList();
                for (var i = 0; i < formNames.Count(); i++)
                {
                    if (draftNames.Contains(formNames[i]))
                        yield return i;
                }
            }

            // Re-queries the drafts on each call, so the answer reflects the current FormIndex.
            bool IsDraftForm() => DraftFormIndexes().Contains(FormIndex);

            bool HasDrafts() => FDFormInstanceUtil.HasDrafts(owner, FDFormInstanceType.User);

            // No more FD forms available? Check for summary form.
            if (forms is null || FormIndex >= forms.Count)
            {
                // Summary forms follow only for multi-form sequences at a level other than Item
                // whose action is not itself a summary action. LastFormCount is stored first so
                // IsPresented stays true for the summary stage.
                if (!singleFormOnly && !action.IsSummaryForm() && level != RouteLevel.Item)
                {
                    LastFormCount = forms.Count;

                    // The summary service receives this method's back action, so backing out of it
                    // returns through the same first-form check.
                    sfPresented = await SummaryService.ShowSummaryForms(action, level, stopType, owner, ownerId, onSubmitSuccessful, back, keepBusy);
                 }
                else
                    // All generic FD forms should be popped off the navigation stack
                    ExitForms(onSubmitSuccessful, back: false, presented: presented, keepBusy: keepBusy);
                return;
            }

            // Get static data for FD form if it exists and create the page
            EventUtil.PublishEvent(this, OnScanViewStateChangedRequest, new ScanViewStateChangeRequestEventArgs(false));

            var form = forms[FormIndex];
            var formViewModel = GetFormViewModel(form, owner, ownerId, stopType);

            // In delivery mode with draft mode on, a non-draft form is marked to submit on to the
            // next form when the owner already has drafts. A single-form request is excluded.
            if (Config.IsDeliveryMode && Config.FieldDataDraftMode && !IsDraftForm() && HasDrafts() && !singleFormOnly)
            {
                formViewModel.SubmitToNextForm = true;
            }

            var page = GetFieldDataFormView(formViewModel);

            // The page is built on the main thread with a submit callback chained to the next
            // form. Both the callback's back action and the page's back action publish true after
            // going back.
            await Device.InvokeOnMainThreadAsync(() => 
                page.GetFieldDataFormPage(formViewModel,
                    SubmitCallback(formViewModel, forms, onSubmitSuccessful, owner, ownerId, onBack: new Action(() =>
                    {
                        back?.Invoke();
                        EventUtil.PublishEvent(this, OnScanViewStateChangedRequest, new ScanViewStateChangeRequestEventArgs(true));
                    }), ownerInfo: ownerInfo, readOnly: readOnly, keepBusy: keepBusy),
                    onBack: new Action(() =>
                    {
                        back?.Invoke();
                        EventUtil.PublishEvent(this, OnScanViewStateChangedRequest, new ScanViewStateChangeRequestEventArgs(true));
                    }), ownerInfo: ownerInfo, readOnly: readOnly, singleFormOnly: singleFormOnly));
            LogFormDisplayed(form);
            // The push is queued without being awaited, so this method returns before the page
            // appears.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.PushAsync(page, AnimatedPages);
            });
        }

        /// <summary>
        /// Geostop entry point. Both callbacks first clear GeostopFutureStatus on every stop. The
        /// forms of all stops are merged into one list without duplicates, and each stop is mapped
        /// to the ids of its own forms.
        /// </summary>
        public async Task ShowFieldDataForms(string action,RouteLevel level, List<Stop> owners, Action onSubmitSuccessfulCB, Action onBackCB = null, bool sfPresented = false)
        {

            Action onSubmitSuccessful = () => { ClearGeostopFutureStatus(owners); onSubmitSuccessfulCB?.Invoke(); };
            Action onBack = () => { ClearGeostopFutureStatus(owners); onBackCB?.Invoke(); };

            // Bail early
            if (await NoAction(action, onSubmitSuccessful))
                return;

            var forms = new List<IFieldDataForm>();
            var dict = new StopFieldMap();
            owners.ForEach(s => 
            {
                var fdForms = SqlService.GetFieldDataForms(action, level, s.StopType, s.Id);
                PreProcessFormFields(fdForms, s);
                LogFdInfo(fdForms, action, level, s.StopType, $"StopId \"{s.StopId}\"");
                dict.Add(s, new List<string>());
                // Example: S1 has forms F1, F2 and S2 has F2, F3. The result is forms [F1, F2,
                // F3], S1 → {F1, F2} and S2 → {F2, F3}. A stop with no forms keeps an empty list.
                if (fdForms.Any())
                {
                    fdForms.ForEach(f =>
                    {
                        if (forms.All(fo => fo.Id != f.Id))
                            forms.Add(f);
                        dict[s].Add(f.Id);
                    });
                }
            });

            LogFdInfo(forms, action, level,StopTypes.NONE,$"(geostops)");

            // Always restarts at the first merged form, then walks the list through
            // ShowFdFormForGeostops.
            FormIndex = 0;
            await ShowFdFormForGeostops(forms, dict, action, level, null, owners, onSubmitSuccessful, onBack, sfPresented:sfPresented);
        }

        /// <summary>
        /// Resets the future status, which OkToUpdateGeostop prefers over Status, once the geostop
        /// forms are submitted or abandoned.
        /// </summary>
        private void ClearGeostopFutureStatus(List<Stop> owners)
        {
            owners.ForEach(s => s.GeostopFutureStatus = null);
        }

        /// <summary>
        /// Maps each stop to the Ids of the forms that apply to it. Built by the geostop entry
        /// point and read by the geostop submit logic.
        /// </summary>
        class StopFieldMap : Dictionary<Stop,List<string>> { }

        /// <summary>
        /// Shows the form at FormIndex for the stops it applies to. Forms that no eligible stop
        /// needs are skipped by recursing with the next index, until the list ends and summary
        /// forms or exit follow.
        /// </summary>
        private async Task ShowFdFormForGeostops(List<IFieldDataForm> forms, StopFieldMap dict, string action, RouteLevel level, string ownerId, List<Stop> owners,
           Action onSubmitSuccessful, Action onBack = null, bool sfPresented = false)
        {
            // No more FD forms available? Check for summary form.
            bool presented = IsPresented(forms) || sfPresented;
            if (forms is null || FormIndex >= forms.Count)
            {
                // Geo and manual arrivals share the OnArrive summary forms.
                if(action == FormActions.OnGeoArrive || action == FormActions.OnManualArrive)
                    action = FormActions.OnArrive;
                if (!action.IsSummaryForm())
                {
                    LastFormCount = forms.Count;

                    await SummaryService.ShowSummaryForms(action, level, owners, onSubmitSuccessful, onBack);
                }
                else
                    ExitForms(onSubmitSuccessful, presented:presented);
                return;
            }

            // Get static data for FD form if it exists and create the page
            var form = forms[FormIndex];

            // Stops that use this form and whose status still allows an update. The first one
            // becomes the page's owner, and the labels of all of them are joined into ownerInfo.
            var dkeys = dict.Where(k => k.Value.Contains(form.Id) && OkToUpdateGeostop(k.Key, form.Action));
            if (dkeys.Any())
            {
                var owner = dkeys.First().Key;
                // Once set, ownerId is passed through every later call, so the first eligible stop
                // stays the source for copying values.
                if (ownerId is null)
                    ownerId = owner.Id;
                var ownerInfo = string.Join(", ", dkeys.Select(vp => vp.Key.StopLabel));
                var formViewModel = GetFormViewModel(form, owner, owner.Id);
                var page = GetFieldDataFormView(formViewModel);
                await Device.InvokeOnMainThreadAsync(() => page.GetFieldDataFormPage(formViewModel,
                  SubmitCallback(formViewModel, forms, dict, onSubmitSuccessful, ownerId, onBack),
                    onBack: onBack, ownerInfo: ownerInfo));
                LogFormDisplayed(form);
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PushAsync(page, AnimatedPages);
                });
            }
            else
            {
                // Example: if form F2 is used only by stops that are already complete at
                // OnGeoComplete, it is skipped and F3 is tried.
                FormIndex++;
                await ShowFdFormForGeostops(forms, dict, action, level, ownerId, owners, onSubmitSuccessful, onBack);
            }
        }

        /// <summary>
        /// Looks up one form by name and shows it alone. A missing form makes the overload below
        /// return without showing anything.
        /// </summary>
        public async Task ShowFieldDataForm(string action, RouteLevel level, string formName, StopTypes stopType, object owner, string ownerId,
            Action onSubmitSuccessful, Action onBack = null, string ownerInfo = null, bool readOnly = false, bool singleFormOnly = false)
        {
            // Get static data for FD form if it exists and create the page
            var dbForm = SqlService.GetFieldDataFormByName(action, level, stopType, ownerId, formName);

            await ShowFieldDataForm(dbForm, owner, ownerId, onSubmitSuccessful, onBack, ownerInfo, readOnly, singleFormOnly);
        }

        /// <summary>
        /// Loads the form's fields for this owner, resets FormIndex and pushes the page directly,
        /// awaiting the push rather than queuing it. Scanning is turned off on the page when
        /// readOnly is set.
        /// </summary>
        public async Task ShowFieldDataForm(IFieldDataForm form, object owner, string ownerId, Action onSubmitSuccessful, Action onBack = null, string ownerInfo = null, bool readOnly = false, bool singleFormOnly = false)
        {
            if (form == null)
            {
                await Task.Yield();
                return;
            }

            form.Fields = SqlService.GetFieldDataFields(form.Id, ownerId, true);
            FormIndex = 0;
            FieldDataFormViewModel formViewModel = GetFormViewModel(form, owner, ownerId, form.StopType);
            var page = GetFieldDataFormView(formViewModel, readOnly);

            await Device.InvokeOnMainThreadAsync(() =>
                page.GetFieldDataFormPage(formViewModel,
                    SubmitCallback(formViewModel, new List<IFieldDataForm> { form }, onSubmitSuccessful, owner, ownerId, singleFormOnly:  singleFormOnly),
                    onBack: onBack, 
                    ownerInfo: form.Name,
                    readOnly: readOnly));
            LogFormDisplayed(form);

            await Navigation.PushAsync(page, AnimatedPages);
        }

        
        /// <summary>
        /// Builds the submit action for a sequence page. A single-form page just exits without
        /// validation and without calling onSubmitSuccessful. Otherwise a valid form sets the busy
        /// indicator, corrects complex list values, and shows the next form through ShowFdForm with
        /// the incremented index.
        /// </summary>
        private Action SubmitCallback(FieldDataFormViewModel currentFormViewModel, List<IFieldDataForm> forms, Action onSubmitSuccessful, object owner, string ownerId,
            Action onBack = null,  string ownerInfo = null, bool readOnly = false, bool keepBusy = false, bool singleFormOnly = false)
        {
            return async () =>
            {
                if (singleFormOnly)
                {
                    ExitForms(null, back: false, presented: true);
                    return;
                }

                if (await OkToSubmit(currentFormViewModel, onSubmitSuccessful, readOnly))
                {
                    Resolver.Resolve<IProgressIndicator>().SetBusy(true);

                    // correct FD values
                    await CorrectFDValues(currentFormViewModel);

                    // For an unload-cart completion, each field of this form is copied from
                    // ownerId to every other completed stop returned by UnloadCartUtil.
                    if (currentFormViewModel.Action == "On_UnloadcartComplete")
                    {
                        var stops = Resolver.Resolve<UnloadCartUtil>().GetCompletedStops().Where(s => s.Id != currentFormViewModel.OwnerId);
                        foreach(var s in stops)
                            currentFormViewModel.Data.Fields.ForEach(f => SqlService.CopyField(f, ownerId, s.Id));
                    }

                    FormIndex++;
                    Logger.Debug($"FD - SubmitCallback -- FormIndex: {FormIndex}");
                    // Go to next form
                    await ShowFdForm(forms, currentFormViewModel.Action, currentFormViewModel.Level, currentFormViewModel.StopType, owner, ownerId,
                        onSubmitSuccessful, onBack: onBack, ownerInfo: ownerInfo, readOnly: readOnly, keepBusy: keepBusy);
                    return;
                }

                // Reached only when validation fails. The view model's own submit handling, if
                // any, runs after the error alert.
                currentFormViewModel.ProcessSubmitButton?.Invoke();
            };
        }


        // Check that form data is all good
        private async Task<bool> OkToSubmit(FieldDataFormViewModel viewModel, Action onSubmitSuccessful, bool readOnly)
        {
            if (readOnly)
                return true;
            // First, process all (possible) follow-ups
            viewModel.Fields.ForEach(f => f.CheckFups(f));
           
            // Now check for validation errors on all fields
            if (viewModel.Fields.Any(f => !f.Validate(true)))
            {
                viewModel.Fields.ForEach(f => f.Validate(true));
                await AlertFdError();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Geostop variant of the submit action. After validation, the entered values are copied to
        /// the other stops sharing this form and those stops are recorded on the view model. The
        /// index then advances and the next geostop form is shown, with all mapped stops passed as
        /// owners.
        /// </summary>
        private Action SubmitCallback(FieldDataFormViewModel currentFormViewModel, List<IFieldDataForm> forms, StopFieldMap dict, Action onSubmitSuccessful, string ownerId, Action onBack = null)
        {
            return async () =>
            {
                if (await OkToSubmit(currentFormViewModel, onSubmitSuccessful, false))
                {
                    // Copy the values to the Stops that represents the geostop...
                    var similarStops = GetSimilarStops(currentFormViewModel, dict, ownerId);
                    if (similarStops.Any())
                    {
                        currentFormViewModel.Data.Fields.ForEach(f => similarStops.ForEach(s => SqlService.CopyField(f, ownerId, s.Id)));
                        currentFormViewModel.SimilarStops = similarStops;
                    }
                    Resolver.Resolve<IProgressIndicator>().SetBusy(true);
                    await CorrectFDValues(currentFormViewModel);
                    FormIndex++;
                    Logger.Debug($"FD - SubmitCallback -- FormIndex: {FormIndex}");
                    await ShowFdFormForGeostops(forms, dict, currentFormViewModel.Action, currentFormViewModel.Level, ownerId, dict.Keys.ToList(), onSubmitSuccessful, onBack);
                    return;
                }
                return;
            };
        }


        /// <summary>
        /// Other stops (not ownerId) whose form list contains this view model's DatabaseId and
        /// whose status still allows an update.
        /// </summary>
        private List<Stop> GetSimilarStops(FieldDataFormViewModel formViewModel, StopFieldMap dict, string ownerId)
        {
            return dict.Keys.Where(k => k.Id != ownerId &&  OkToUpdateGeostop(k,formViewModel.Action) &&
                dict[k].Any(v => v == formViewModel.DatabaseId)).ToList();
        }

        /// <summary>
        /// Uses GeostopFutureStatus when set, otherwise Status. En-route accepts any stop that is
        /// not missed; arrive and complete also reject completed stops; every other action accepts
        /// all stops.
        /// </summary>
        private bool OkToUpdateGeostop(Stop stop, string action)
        {
            var st = stop.GeostopFutureStatus ?? stop.Status;
            switch (action)
            {
                case FormActions.OnGeoEnroute:
                    return !st.IsMissed();
                    // Only update those Stops that aren't done or missed
                case FormActions.OnGeoArrive:
                case FormActions.OnGeoComplete:
                    return st != RoutingStatus.COMPLETE && !st.IsMissed();
            }
            return true;
        }

        /// <summary>
        /// Deletes every stored value of the field for this owner one by one.
        /// </summary>
        public void DeleteFieldDataValues(IFieldDataField field, string ownerId)
        {
            var values = SqlService.GetFieldDataValues(field.Id, ownerId);
            values.ForEach(val => SqlService.DeleteFieldDataValue(val));
        }
        
        /// <summary>
        /// True for exactly fifteen mobile actions, from Activity through Transfer, and false for
        /// any other string, including null.
        /// </summary>
        public bool IdentifyMobileAction(string action)
        {
            switch (action)
            {
                case MobileFormActions.Activity:
                case MobileFormActions.ArriveAtFinalDepot:
                case MobileFormActions.DepartCenter:
                case MobileFormActions.Load:
                case MobileFormActions.LoadBegin:
                case MobileFormActions.LoadEnd:
                case MobileFormActions.Receive:
                case MobileFormActions.ReceiveBegin:
                case MobileFormActions.ReceiveEnd:
                case MobileFormActions.SafetyInspection:
                case MobileFormActions.Service:
                case MobileFormActions.StopBegin:
                case MobileFormActions.StopDone:
                case MobileFormActions.StopEnd:
                case MobileFormActions.Transfer:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Mobile-form entry point. It picks one entry form, sends the completion intent when
        /// needed, and pushes its page. Further pages are chosen by the key each page passes to its
        /// submit action. FormIndex is not used here.
        /// </summary>
        public async Task ShowFieldDataMobileForms(string action, RouteLevel level, object owner, string ownerId, string purposeId, 
            Action onSubmitSuccessful, Action onBack = null, string workflowId = null, Item item = default, bool keepBusy = false, Type returnPageType = null)
        {
            try
            {
                List<IFieldDataForm> forms = null;

                if (workflowId != null)
                {
                    forms = SqlService.GetFormsByWorkflowId(action, level, ownerId, workflowId);
                    Logger.Information($"FD - Found {(forms is null ? 0 : forms.Count)} forms for Action \"{action}\" Level \"{level}\" WorkflowId \"{workflowId}\".");
                }
                else
                {
                    forms = SqlService.GetFieldDataForms(action, level, ownerId, purposeId);
                    Logger.Information($"FD - Found {(forms is null ? 0 : forms.Count)} forms for Action \"{action}\" Level \"{level}\" PurposeId \"{purposeId}\".");
                }

                // ExitForms with presented false calls onSubmitSuccessful straight away without
                // navigating.
                if (forms is null || !forms.Any())
                {
                    ExitForms(onSubmitSuccessful, presented: false, keepBusy: keepBusy);
                    return;
                }
                var firstFd = GetFirstMobileFDForm(purposeId, forms, item); 
 
                if (firstFd is null)
                {
                    Logger.Information("FD - Couldn't find a suitable FD entry point. Exiting Forms...");
                    ExitForms(onSubmitSuccessful, presented: false, keepBusy: keepBusy);
                    return;
                }

                EventUtil.PublishEvent(this, OnScanViewStateChangedRequest, new ScanViewStateChangeRequestEventArgs(false));

                SendIntentBeforeFD(owner, action);

               
                var formViewModel = GetFormViewModel(firstFd, owner, ownerId);

                // A depart-center form with start-depot reconciliation required is treated as not
                // presented, so the final ExitForms only runs the callback and does not navigate.
                var presented = !(action.Equals(MobileFormActions.DepartCenter) && Config.StartDepotReconciliationRequired);

                // Unlike the sequence forms, this page is built on the calling thread and not
                // through InvokeOnMainThreadAsync.
                var page = GetFieldDataFormView(formViewModel).GetFieldDataMobileFormPage(formViewModel,
                    SubmitCallback(formViewModel, onSubmitSuccessful, owner, ownerId, purposeId, onBack: new Action(() => 
                    {
                        onBack?.Invoke();
                        EventUtil.PublishEvent(this, OnScanViewStateChangedRequest, new ScanViewStateChangeRequestEventArgs(true));
                    }), returnToPageType: returnPageType, presented: presented), new Action(() =>
                    {
                        onBack?.Invoke();
                        EventUtil.PublishEvent(this, OnScanViewStateChangedRequest, new ScanViewStateChangeRequestEventArgs(true));
                    }) , null);

                LogFormDisplayed(firstFd);
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PushAsync(page, AnimatedPages);
                });
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "FD - MobileForm exception");
                throw ex;
            }
        }

        /// <summary>
        /// The stop's status is set to COMPLETE only for the broadcast and then restored.
        /// IsCompleteIntentSent is stored, so the intent goes out once per stop. Any exception is
        /// logged and swallowed, so the form is still shown.
        /// </summary>
        private void SendIntentBeforeFD(object owner, string action)
        {
            // Send MIO "Complete" if stop to be marked a "Completed" with FD. This needs to happen before FD is shown 
            // as any data entered in the FD would be replaced by updated data arriving from MIO.
            try
            {
                if (owner is Stop stop && action == MobileFormActions.StopEnd && !stop.IsCompleteIntentSent)
                {
                    var msg = new StopRequestBuilder(Container).BuildCompleteStopRequest(stop, new MessageConfig(Commands.IntentComplete));
                    var st = stop.Status;
                    stop.Status = RoutingStatus.COMPLETE;
                    Container.Resolve<IStatusMessageBroadcastService>()
                        .BroadcastStopStatusMessage(stop, msg, MessageBroadcastType.BroadcastType.Local);
                    stop.Status = st;
                    stop.IsCompleteIntentSent = true;
                    Container.Resolve<IDatabaseService>().Update(stop);
                }
            }
            catch (Exception ex)
            {
                Logger?.Error(ex, "Error during intent processing.");
            }
        }

        /// <summary>
        /// When StopBeginFormExpression is set and evaluates false for the selected stop, StopBegin
        /// forms are removed from the caller's list. The first remaining form is the default. With
        /// an item and purpose, an alternate entry point can replace it, or "&lt;NONE&gt;" can
        /// suppress it.
        /// </summary>
        private IFieldDataForm GetFirstMobileFDForm(string purposeId, List<IFieldDataForm> forms, Item item)
        {
            var stop = (Container.Resolve<IRoute>()).SelectedStop;
            if (!string.IsNullOrEmpty(Config.StopBeginFormExpression)
                && !Resolver.Resolve<PropertyExtractor>().SafeEvaluateExpression<bool>(Config.StopBeginFormExpression, stop))
            {
                forms.RemoveAll(f => f.Action == MobileFormActions.StopBegin);
            }
            var firstFd = forms.Any() ? forms.First() : null;
            if (item is null)
                return firstFd;

            if (purposeId != null)
            {
                // Try to find any custom form that has been configured for the action based on the purpose's AltEntryPointsXml 
                var purpose = PurposeMap.GetById(purposeId);
                var formName = GetFDFormName(purpose, item);
                if (!string.IsNullOrEmpty(formName))
                {
                    if (formName.Equals("<NONE>"))
                    {
                        firstFd = null;
                    }
                    else
                    {
                        // Matched against FormKey, not Name. When no form has that key, the first
                        // form is kept.
                        var altEntryFd = forms.Find(f => formName.Equals(f.FormKey));
                        if (altEntryFd != null)
                            firstFd = altEntryFd;
                    }
                }
            }
            return firstFd;
        }

        /// <summary>
        /// Returns an empty string when the purpose has no alternate entry points or no
        /// PropertyName. Otherwise it returns the form of the entry point whose Value equals the
        /// extension value, falling back to the first entry point's form.
        /// </summary>
        private string GetFDFormName(SyncResponsePurpose purpose, Item item)
        {
            string formName = "";
          
            if (purpose.AlternateEntryPoints == null)
                return formName;

            Logger.Information("FD - PurposeId {0} has alternate entry points. Searching for suitable entry point for itemId {1}", purpose.PurposeId, item.ItemId);
            var alternateEntryPointsXml = purpose.AlternateEntryPoints;
            string value = null;

            if (!string.IsNullOrEmpty(alternateEntryPointsXml.PropertyName))
            {
                bool propertyFound = false;
                // PropertySource decides where to look and in what order: order only, item then
                // order, order then item, or otherwise item only. The second source is read only
                // when the first lacks the extension.
                if (alternateEntryPointsXml.PropertySource.Equals(AlternateEntryPointPropertySource.OrderProperty))
                {
                    propertyFound = GetExtensionValue(alternateEntryPointsXml.PropertyName, item.ParentJob.Extensions, out value);
                }
                else if (alternateEntryPointsXml.PropertySource.Equals(AlternateEntryPointPropertySource.ItemPropertyOrderProperty))
                {
                    propertyFound = GetExtensionValue(alternateEntryPointsXml.PropertyName, item.Extensions, out value) ||
                                    GetExtensionValue(alternateEntryPointsXml.PropertyName, item.ParentJob.Extensions, out value);
                }
                else if (alternateEntryPointsXml.PropertySource.Equals(AlternateEntryPointPropertySource.OrderPropertyItemProperty))
                {
                    propertyFound = GetExtensionValue(alternateEntryPointsXml.PropertyName, item.ParentJob.Extensions, out value) ||
                                    GetExtensionValue(alternateEntryPointsXml.PropertyName, item.Extensions, out value);
                }
                else
                {
                    propertyFound = GetExtensionValue(alternateEntryPointsXml.PropertyName, item.Extensions, out value);
                }

                var entryPoints = alternateEntryPointsXml.EntryPoints;

                if (propertyFound && !string.IsNullOrEmpty(value))
                {
                    // Example: value "X" with entry points [A → F1, X → F2] gives F2. A value "Z",
                    // or no value, falls back to F1.
                    var entryPoint = entryPoints.Find(ep => value.Equals(ep.Value));
                    if (entryPoint != null)
                    {
                        formName = entryPoint.Form;
                    }
                }

                if (string.IsNullOrEmpty(formName) && entryPoints.Count > 0)
                {
                    formName = entryPoints[0].Form;
                }
            }

            Logger.Information("FD - Most suitable entry point form name is {0}", formName.Length > 0 ? formName : "--empty string--");

            return formName;
        }

        /// <summary>
        /// The name comparison is ordinal and case-sensitive. Finding the extension counts as found
        /// even when its Value is null or empty.
        /// </summary>
        private bool GetExtensionValue(string propertyName, Ralbebex.Mobile.Routing.Model.Models.Extensions extensions, out string value)
        {
            bool propertyFound = false;
            value = null;
            if (extensions != null && extensions.HasExtensions)
            {
                var extension = extensions.ExtensionItems.Find(ei => ei.ExtensionName.Equals(propertyName));
                if (extension != null)
                {
                    propertyFound = true;
                    value = extension.Value;
                }
            }
            return propertyFound;
        }

        /// <summary>
        /// The page passes a key. "[BACK]" and "[DONE]" are control markers, and any other key is
        /// looked up as the FormKey of the next mobile form. That form is pushed with the same
        /// callback chain, and a missing form is handled like "[BACK]".
        /// </summary>
        private Action<string> SubmitCallback(FieldDataFormViewModel currentFormViewModel,
            Action onSubmitSuccessful, object owner, string ownerId, string purposeId, 
            Action onBack = null, Type returnToPageType = null, bool presented = true)
        {
            return async (mfKey) =>
            {
                var code = mfKey?.ToUpper();

                async Task HandleDraftSubmission()
                {
                    if (mfKey != "[BACK]" && mfKey != "[DONE]")
                    {
                        var mobileForm = SqlService.GetFieldDataFormByKey(currentFormViewModel.Action, ownerId, currentFormViewModel.Level, currentFormViewModel.Data.PurposeId, mfKey);
                        if (mobileForm != null)
                        {
                            var viewModel = GetFormViewModel(mobileForm, owner, ownerId);
                            var page = GetFieldDataFormView(viewModel).GetFieldDataMobileFormPage(viewModel, SubmitCallback(viewModel, onSubmitSuccessful, owner, ownerId, purposeId, onBack, returnToPageType, true), null, null);
                            LogFormDisplayed(mobileForm);
                            await Navigation.PushAsync(page, AnimatedPages);
                        }
                        else
                            code = "[BACK]";
                    }
                    //then exit the filtering page
                    if (code == "[BACK]")
                    {
                        await Navigation.PopAsync(AnimatedPages);
                        if (HasExitedForms)
                        { 
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                Resolver.Resolve<IProgressIndicator>().SetBusy(true);
                            });

                            code = "[DONE]";
                        }
                    }
                    // Corrects the values of the current view model only, then exits to
                    // returnToPageType or the default page and clears the busy indicator on the
                    // main thread.
                    if (code == "[DONE]")
                    {
                        await CorrectFDValues(currentFormViewModel);

                        ExitForms(onSubmitSuccessful, back: false, presented: presented, returnToPage: returnToPageType);

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            Resolver.Resolve<IProgressIndicator>().SetBusy(false);
                        });
                    }
                }

                //Validate the form
                if (HasInvalidData(currentFormViewModel, out string validationMsg, out bool canContinueOnError, out bool playNegativeTone))
                {
                    if (!canContinueOnError)
                    {
                        await AlertFdError(validationMsg, playNegativeTone);
                    }
                    else
                    {
                        // Alert user about FD issue, offering to go ahead and submit if they wish
                        await AlertFdWarning(validationMsg, async () => await HandleDraftSubmission());
                    }
                }
                else
                {
                    await HandleDraftSubmission();
                }
            };
        }

        /// <summary>
        /// Validates every field, without stopping early, so all errors show. The message and tone
        /// come from the first invalid field with error text. Continuing is allowed only while
        /// every invalid field is a complex list allowing it; for example, a complex list that
        /// allows it plus one invalid text field gives false.
        /// </summary>
        private bool HasInvalidData(FieldDataFormViewModel currentFormViewModel, out string validationMsg, out bool canContinueOnError, out bool playNegativeTone)
        {
            var result = false;
            string msg = null;
            validationMsg = "";
            canContinueOnError = true;
            playNegativeTone = false;
            foreach (FormFieldViewModel field in currentFormViewModel.Fields)
            {
                if (!field.Validate(true))
                {
                    result = true;
                    if (string.IsNullOrEmpty(msg))
                    {
                        msg = field.ErrorText;
                        playNegativeTone = field.PlayNegativeToneOnValidationError;
                    }
                    if (canContinueOnError)
                    {
                        if (field is ComplexListControlFormFieldViewModel cvml)
                        {
                            canContinueOnError = cvml.AllowContinueOnValidationError;
                        }
                        else 
                        {
                            canContinueOnError = false;
                        }
                    }
                }
            }
            if (result)
                validationMsg = msg;

            return result;
        }

        private FieldDataFormViewModel GetFormViewModel(IFieldDataForm form, object owner, string ownerId)
        {
            return this.GetFormViewModel(form, owner, ownerId, form.StopType);
        }

        /// <summary>
        /// The override names must match the constructor parameter names of FieldDataFormViewModel,
        /// because Unity matches them by name at resolution.
        /// </summary>
        private FieldDataFormViewModel GetFormViewModel(IFieldDataForm form, object owner, string ownerId, StopTypes stopType)
        {
            return Container.Resolve<FieldDataFormViewModel>(
                new ParameterOverride("dbForm", form),
                new ParameterOverride("owner", owner),
                new ParameterOverride("ownerId", ownerId),
                new ParameterOverride("stopType", stopType));
        }

        /// <summary>
        /// A new view is resolved for each form. Scanning is enabled unless the caller asks to
        /// disable it.
        /// </summary>
        protected FieldDataFormView GetFieldDataFormView(FieldDataBaseViewModel viewModel, bool disableScanningOnPage = false)
        {
            var v = Container.Resolve<FieldDataFormView>(
                new ParameterOverride("viewModel", viewModel)
                );
            v.IsScannablePage = !disableScanningOnPage;
            return v;
        }

        private void LogFormDisplayed(IFieldDataForm form)
        {
            Logger.Information($"FD - \"{form.Name}\" form displayed");
        }

        /// <summary>
        /// With no message, "FD_Error" is used. The optional bad beep is played with the alert.
        /// </summary>
        private Task AlertFdError(string message = null, bool badBeep = false)
        {
            var alert = new AlertDialog {Message = message ?? "FD_Error", Title = "Common_AppName", PlayBadBeep = badBeep};
            return alert.ShowAsync();
        }
        /// <summary>
        /// The confirm action runs only when the user chooses OK.
        /// </summary>
        private Task AlertFdWarning(string message, Action onConfirm)
        {
            var alert = new YesNoDialog { Message = message, Title = "Common_AppName", OnOk = onConfirm };
            return alert.ShowAsync();
        }


        /// <summary>
        /// Publishes true and clears the busy indicator unless keepBusy is set. Without summary
        /// forms shown, and when nothing was presented or the form pages are already gone, only
        /// onExit runs. Otherwise navigation on the main thread returns to the custom data page or
        /// returnToPage, then runs onExit and zeroes LastFormCount.
        /// </summary>
        public void ExitForms(Action onExit, bool back = false, bool presented = true, bool keepBusy = false, bool sfPresent = false, bool resetFormIndex = false, Type returnToPage = null)
        {
            EventUtil.PublishEvent(this, OnScanViewStateChangedRequest, new ScanViewStateChangeRequestEventArgs(true));

            if (!keepBusy)
                Resolver.Resolve<IProgressIndicator>().SetBusy(false);

            if (!sfPresent && (!presented || this.HasExitedForms))
            {
               // Something went awry. No FD forms displayed. Just exit
               onExit?.Invoke();
               return;
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // The stack is reset unless keepBusy is set, and animation follows presented.
                    // A navigation error is logged and exit still completes.
                    await PageNavigation.NavigateToPage(typeof(ICustomDataPage), returnToPage, isBackNav: back, isAnimated: presented, resetNavStack: !keepBusy);
                }
                catch (Exception e)
                {
                     Logger.Error(e, "FD - Error exiting FD forms");
                }

                if (resetFormIndex)
                    FormIndex = 0;
                if (onExit != null)
                    await Device.InvokeOnMainThreadAsync(onExit);
                LastFormCount = 0;
            });
        }

        // Ignore the action if there is none.
        private async Task<bool> NoAction(string action, Action onSubmitSuccessful, bool noSummaryFormsFound = false)
        {
            if (string.IsNullOrEmpty(action) || action == FormActions.OnNone)
            {
                ExitForms(onSubmitSuccessful, presented: false);
                return true;
            }

            // Summary forms can be skipped if no data is stored in SQL database.
            if (noSummaryFormsFound && action.IsSummaryForm() && LastFormCount == 0)
            {
                ExitForms(onSubmitSuccessful,presented:true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Deletes the stored values of every field of the named form, and of their follow-up
        /// fields. Nothing happens if the form is not found.
        /// </summary>
        public void ClearFieldDataForm(string action, RouteLevel level,string formName, string ownerId)
        {
            // Get static data for FD form if it exists and create the page
            var form = SqlService.GetFieldDataFormByName(action, level, StopTypes.NONE, ownerId, formName);

            form?.Fields?.ForEach(f => ClearFdField(f));
        }

        /// <summary>
        /// BackButtonHandler decides the result. SummaryFormCanceledCleanup is passed as the
        /// cleanup for a cancelled summary form.
        /// </summary>
        public bool OnSummaryFormBackButtonPressed(Action back, bool first)
        {
            var controller = new BackButtonHandler()
            {
                IsFirstSummaryForm = first,
                OnBackCallback = back,
                CanceledCleanup = SummaryFormCanceledCleanup
            };
            return controller.OnBackButtonPressed();
        }

        /// <summary>
        /// Example: after three forms FormIndex is 3 and LastFormCount is 3, so cancelling the
        /// summary sets the index to 2.
        /// </summary>
        protected void SummaryFormCanceledCleanup()
        {
            // Reduce the index back down to the first FD form or keep one less
            // than full navigation stack
            if (!Config.Is2020Mode && FormIndex >= LastFormCount)
                this.DecrementFormIndex();
        }

        /// <summary>
        /// Only complex list fields are corrected. Each correction runs on the thread pool and is
        /// awaited before the next begins.
        /// </summary>
        private async Task CorrectFDValues(FieldDataFormViewModel fdModel)
        {
            foreach (var fvm in fdModel.Fields)
            {
                if (fvm is ComplexListControlFormFieldViewModel cvl)
                {
                    await Task.Run(() => cvl.CorrectValues());
                }
            }
        }

        /// <summary>
        /// Deletes the stored values of the field and of its follow-up fields.
        /// </summary>
        private void ClearFdField(IFieldDataField field)
        {
            // Null value or follow-up lists are skipped. Follow-up fields are cleared through
            // ClearFollowUpFields, which calls back here, so nested follow-ups are cleared at any
            // depth.
            field.FieldValues?.ForEach(val => SqlService.DeleteFieldDataValue(val));
            field.FollowUpFields?.ForEach(fup => ClearFollowUpFields(fup));
        }

        private void ClearFollowUpFields(IFollowUpField fup)
        {
            fup.Fields?.ForEach(fupf => ClearFdField(fupf));
        }
    }
}
