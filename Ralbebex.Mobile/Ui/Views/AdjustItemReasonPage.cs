/*
 * Reason-selection page used both for adjusting items and for closing them, extending
 * ReasonSelectPage with a purpose filter. The constructor hands the items, the close flag and a
 * refresh callback to the view model, picks the heading and, when the view model asks for it,
 * turns on the category filter. The purpose button opens a popup with each purpose and its count.
 * Choosing one stores SelectedPurposeId, rebuilds the list, raises property changes and reapplies
 * the filter. The view model can call RefreshPage, which repeats that sequence only while
 * StayOnPage is true.
 */
using System;
using System.Collections.Generic;
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.Routing.Model.Models;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views
{
    public class AdjustItemReasonPage : ReasonSelectPage
    {
        public AdjustItemReasonViewModel ViewModel => (AdjustItemReasonViewModel)XViewModel;

        public AdjustItemReasonPage(AdjustItemReasonViewModel viewModel, List<Item> items, bool closeItems)
            : base(viewModel)
        {
            // View model state is set before InitializePurposeFilter runs at the end of the
            // constructor.
            viewModel.CloseItems = closeItems;
            viewModel.Items = items;
            // Gives the view model a way to ask the page to redraw. RefreshReasonPage ignores the
            // call unless StayOnPage is set.
            viewModel.RefreshPage = RefreshReasonPage;

            if (closeItems)
                Title = Localization.GetString("AdjustItemReasonPage_HeadingClose");
            else
                Title = Localization.GetString("AdjustItemReasonPage_HeadingAdjust");

            InitializePurposeFilter();
        }

        /// <summary>
        /// Each call resolves a new view model and passes it, the items and the close flag as
        /// constructor overrides.
        /// </summary>
        public static AdjustItemReasonPage Resolve(IUnityContainer container, List<Item> items, bool closeItems)
        {
            return container.Resolve<AdjustItemReasonPage>(
                new ParameterOverride("viewModel", container.Resolve<AdjustItemReasonViewModel>()),
                new ParameterOverride("items", items),
                new ParameterOverride("closeItems", closeItems));
        }

        /// <summary>
        /// The filter row binds to these two properties by name, and OnPropertiesChanged raises
        /// their change notifications.
        /// </summary>
        public string PurposeLabel => ViewModel.PurposeLabel;
        
        public string PurposeCount => ViewModel.PurposeCount;

        protected override FilterMenuRow GetCategoryButton()
        {
            return new FilterMenuRow
            {
                Prompt = "ItemFilter_PurposeOptionHeader",
                TextPath = nameof(PurposeLabel),
                CountPath = nameof(PurposeCount),
                Action = OnPurposeButtonTap
            };
        }

        public void OnPurposeButtonTap()
        {
            // With Sort set to false, the dialog keeps the order of ViewModel.PurposeOptions.
            PopupListDialog dialog = new PopupListDialog
            {
                Title = "ItemFilter_PurposeOptionHeader",
                Sort = false
            };
            foreach (string value in ViewModel.PurposeOptions)
            {
                AddPurposeOption(dialog, value);
            }
            dialog.Show();
        }

        /// <summary>
        /// The default index of -1 is passed straight to InsertRawOption. The option whose id
        /// equals SelectedPurposeId is flagged as selected.
        /// </summary>
        private void AddPurposeOption(PopupListDialog dialog, string purposeId, int index = -1)
        {
            string label = ViewModel.GetPurposeLabel(purposeId);
            string text = Localization.Format("ItemFilter_OptionFormat", label, ViewModel.GetPurposeOptionCount(purposeId));
            // The lambda captures its own purposeId, so each option selects its own purpose.
            dialog.InsertRawOption(index, text, () => { OnPurposeOption(purposeId); }, purposeId == ViewModel.SelectedPurposeId);
        }

        public void OnPurposeOption(string purposeId)
        {
            // The order matters: the new id is stored before the list is rebuilt, and the labels
            // and filter are refreshed last.
            ViewModel.SelectedPurposeId = purposeId;
            RebuildList();
            OnPropertiesChanged();
        }

        public void RefreshReasonPage()
        {
            if (ViewModel.StayOnPage)
            {
                ViewModel.InitializePurposeFilter();
                RebuildList();
                OnPropertiesChanged();
            }
        }

        /// <summary>
        /// The view model is notified first, then the page's bound label and count, and ApplyFilter
        /// runs last.
        /// </summary>
        public void OnPropertiesChanged()
        {
            ViewModel.OnPropertiesChanged();
            OnPropertyChanged(nameof(PurposeLabel));
            OnPropertyChanged(nameof(PurposeCount));
            ApplyFilter();
        }

        private void InitializePurposeFilter() {
            // When ShowPurposeFilter is false, CategoryFilterEnabled keeps whatever value the base
            // class gave it.
            if (ViewModel.ShowPurposeFilter)
            {
                CategoryFilterEnabled = true;
                ViewModel.InitializePurposeFilter();
                OnPropertiesChanged();
            }
        }

        protected override PageButtonBar BuildButtonBar()
        {
            PageButtonBar buttonBar = base.BuildButtonBar();
            // Items must be non-empty. The Photos button is added only when the first item's stop
            // is not a start or final depot, and its visibility is also bound to PhotosVisible.
            if (!ViewModel.Items[0].ParentStop.IsStartOrFinalDepot)
            {
                buttonBar.AddButton("PageButtonBar_Photos", "Photos_PageTitle", "FD_Camera.png", () =>
                {
                    PhotosView.Launch(Container, ViewModel.Items);
                }, "PhotosVisible");
            }
            return buttonBar;
        }

        /// <summary>
        /// PhotosVisible is false on iOS, outside 2020 mode, or when MaxImagesPerStop is zero or
        /// less.
        /// </summary>
        public bool PhotosVisible => !ExtDevice.iOS && Config.Is2020Mode && Config.MaxImagesPerStop > 0;
    }
}
