/*
 * Shows summary forms as a chain of pages, one page at a time, either for a single owner or across
 * a list of stops. One SummaryFormIndexPath cursor is shared by the next and back closures that
 * each page receives. Those closures move the cursor and push the next page. When the forms run
 * out, or none exist, control passes to the field-data forms with the same submit and back
 * actions.
 */
using GARVEVEX.Foundation.Core.Interfaces;

using Ralbebex.Mobile.Ui.SummaryForms.ViewModels;
using Ralbebex.Mobile.Ui.SummaryForms.Views;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.SummaryForms.Interfaces;
using Ralbebex.Mobile.SummaryForms.Entities;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.FieldData.Constants;
using Ralbebex.Mobile.FieldData.Interfaces;

using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Persistence.FieldData.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralbebex.Mobile.Ui.ViewModels;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.SummaryForms.Services
{
    /// <summary>
    /// Pairs each stop with its forms, in the order of the owner list. Only stops that have forms
    /// are added.
    /// </summary>
    public class StopsSummaryFormList : List<KeyValuePair<Stop, List<ISummaryForm>>> { }
    /// <summary>
    /// A mutable cursor passed by reference through every closure of one run. Both indexes start at
    /// 0.
    /// </summary>
    public class SummaryFormIndexPath
    {
        public int StopIndex { get; set; }
        public int FormIndex { get; set; }
    }

    public class SummaryFormsUiService : ISummaryFormsUiService
    {
        [Unity.Dependency]
        public ISummaryFormsSqlService DbService { get; set; }
        [Unity.Dependency]
        public ILoggerService Logger { get; set; }
        [Unity.Dependency]
        public IUnityContainer Container { get; set; }

        /// <summary>
        /// These three members resolve from the container on every access rather than caching the
        /// result.
        /// </summary>
        protected INavigation Navigation { get { return Container.Resolve<INavigation>(); } }
        protected IProgressIndicator ProgressIndicator { get { return Container.Resolve<IProgressIndicator>(); } }
        protected IFieldDataUiService FieldDataUiService { get { return Container.Resolve<IFieldDataUiService>(); } }

        protected string GetSummaryFormActionForFD(string action)
        {
            return FormActions.ToSummaryFormAction(action);
        }
        /// <summary>
        /// Only moves the cursor back; it pushes no page itself. A collection is needed to cross
        /// into the previous stop, and the single-owner path passes none. Example: at StopIndex 2,
        /// FormIndex 0, with 3 forms at stop 1, the cursor becomes (1, 2). At (0, 0), back is
        /// invoked instead.
        /// </summary>
        protected void OnBackButton(SummaryFormIndexPath indexPath, Action back, List<KeyValuePair<Stop, List<ISummaryForm>>> collection = null)
        {
            if (indexPath.FormIndex > 0)
            {
                indexPath.FormIndex--;
            }
            else if (indexPath.StopIndex > 0 && collection != null)
            {
                indexPath.FormIndex = collection[--indexPath.StopIndex].Value.Count - 1;
            }
            else
            {
                back?.Invoke();
            }
        }
        /// <summary>
        /// The index is incremented before the comparison. With 3 forms, FormIndex 1 becomes 2 and
        /// the third form is shown. FormIndex 2 becomes 3, and the field-data forms follow.
        /// </summary>
        protected async Task OnNextButton(string action, RouteLevel level, StopTypes stopType, object owner, string ownerId, List<ISummaryForm> forms, SummaryFormIndexPath indexPath, Action submit, Action back, bool keepBusy)
        {
            if (++indexPath.FormIndex < forms.Count)
            {
                ProgressIndicator.SetBusy(true);
                ShowSummaryForm(action, level, stopType, owner, ownerId, forms, indexPath, submit, back, keepBusy);
            }
            else
            {
                await FieldDataUiService.ShowFieldDataForms(GetSummaryFormActionForFD(action), level, stopType, owner, ownerId, submit, back, null, false, keepBusy, true, false, null);
            }
        }
        /// <summary>
        /// Running past a stop's last form wraps to form 0 of the next stop. With 2 stops, leaving
        /// the last form of stop 1 sets StopIndex to 2, which equals Count, so the field-data forms
        /// for all owners follow.
        /// </summary>
        protected async Task OnNextButton(string action, RouteLevel level, List<Stop> owners, List<ISummaryForm> forms, StopsSummaryFormList collection, SummaryFormIndexPath indexPath, Action submit, Action back)
        {
            if (++indexPath.FormIndex >= forms.Count)
            {
                indexPath.StopIndex++;
                indexPath.FormIndex = 0;
            }


            if (indexPath.StopIndex < collection.Count)
            {
                ProgressIndicator.SetBusy(true);
                ShowSummaryForm(action, level, owners, collection, indexPath, submit, back);
            }
            else
            {
                await FieldDataUiService.ShowFieldDataForms(GetSummaryFormActionForFD(action), level, owners, submit, back, true);
            }
        }

        /// <summary>
        /// The page's submit and back are the cursor-moving closures, not the caller's actions.
        /// IsFirst holds only at (0, 0). SubmitToNextForm needs draft mode on and existing drafts
        /// for this owner.
        /// </summary>
        protected void ShowSummaryForm(ISummaryForm form, object owner, string stopId, Action submit, Action back, SummaryFormIndexPath indexPath)
        {
            SummaryFormViewModel viewModel = Container.Resolve<SummaryFormViewModel>(new ParameterOverride("sfForm", form), new ParameterOverride("ownerId", stopId));
            viewModel.SubmitToNextForm = Container.Resolve<IConfiguration>().FieldDataDraftMode && FDFormInstanceUtil.HasDrafts(owner, FDFormInstanceType.Undefined);
            viewModel.IsFirst = (indexPath.StopIndex == 0 && indexPath.FormIndex == 0);
            viewModel.SubmitAction = submit;
            viewModel.BackAction = back;

            var page = Container.Resolve<SFFormView>(new ParameterOverride("viewModel", viewModel));
            // The push is queued on the UI thread, so this method returns before the page appears.
            Device.BeginInvokeOnMainThread(async () => { await Navigation.PushAsync(page); });
        }
        protected void ShowSummaryForm(string action, RouteLevel level, StopTypes stopType, object owner, string ownerId, List<ISummaryForm> forms, SummaryFormIndexPath indexPath, Action submit, Action back, bool keepBusy)
        {
            // Both closures capture the same indexPath, so every page in the chain moves one
            // shared cursor.
            Action onBack = () => { OnBackButton(indexPath, back); };
            Action onNext = () => { OnNextButton(action, level, stopType, owner, ownerId, forms, indexPath, submit, back, keepBusy); };

            ShowSummaryForm(forms[indexPath.FormIndex], owner, ownerId, onNext, onBack, indexPath);
        }
        /// <summary>
        /// Returns false when no summary forms exist; in that case the field-data forms have
        /// already been requested directly.
        /// </summary>
        public async Task<bool> ShowSummaryForms(string action, RouteLevel level, StopTypes stopType, object owner, string ownerId, Action submit, Action back, bool keepBusy = false)
        {
            List<ISummaryForm> forms = new List<ISummaryForm>(DbService.GetSummaryForms(action, level, stopType, ownerId));
            bool anyForms = forms.Any();
            Logger.Information($"SF - Getting forms for Action \"{action}\" Level \"{level}\" StopType \"{stopType}\". Found {(!forms.Any() ? 0 : forms.Count)} forms.");
            if (anyForms)
            {
                ProgressIndicator.SetBusy(true);
                ShowSummaryForm(action, level, stopType, owner, ownerId, forms, new SummaryFormIndexPath(), submit, back, keepBusy);
            }
            else
            {
                await FieldDataUiService.ShowFieldDataForms(GetSummaryFormActionForFD(action), level, stopType, owner, ownerId, submit, back, null, false, keepBusy, false, true, null);
            }
            return anyForms;
        }

        protected void ShowSummaryForm(string action, RouteLevel level, List<Stop> owners, StopsSummaryFormList collection, SummaryFormIndexPath indexPath, Action submit, Action back = null)
        {
            // The stop at the cursor supplies both the page's owner and its id.
            var stopAndForms = collection[indexPath.StopIndex];
            Stop stop = stopAndForms.Key;
            List<ISummaryForm> forms = stopAndForms.Value;

            Action onBack = () => { OnBackButton(indexPath, back, collection); };
            Action onNext = async () => { await OnNextButton(action, level, owners, forms, collection, indexPath, submit, back); };

            ShowSummaryForm(forms[indexPath.FormIndex], stop, stop.Id, onNext, onBack, indexPath);
        }
        public async Task ShowSummaryForms(string action, RouteLevel level, List<Stop> owners, Action submit, Action back = null)
        {
            // submit is required because it runs once the last form of the last stop is done.
            if (submit == null)
                throw new ArgumentNullException(nameof(submit));

            StopsSummaryFormList collection = new StopsSummaryFormList();
            // Stops without forms are left out, so StopIndex counts only stops that have forms,
            // not positions in owners.
            owners.ForEach((Stop stop) =>
            {
                var forms = DbService.GetSummaryForms(action, level, stop.StopType, stop.Id);
                if (forms.Any())
                {
                    lock (collection)
                    {
                        collection.Add(new KeyValuePair<Stop, List<ISummaryForm>>(stop, forms));
                    }
                }
            });
            // No stop has forms, so the summary step is skipped entirely.
            if (!collection.Any())
            {
                await FieldDataUiService.ShowFieldDataForms(GetSummaryFormActionForFD(action), level, owners, submit, back, false);
            }
            else
            {
                ShowSummaryForm(action, level, owners, collection, new SummaryFormIndexPath(), submit, back);
            }
        }
    }
}
