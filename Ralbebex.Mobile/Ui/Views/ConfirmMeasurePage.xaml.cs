/*
 * Builds a measurement-confirmation screen for an item and routes its input to a view model. The
 * static factory resolves the view model from the Unity container with the item and callbacks,
 * then resolves the page around that view model and hands the page's entry control back to it.
 * When shown, the page beeps if the item was scanned and focuses the entry; completing the entry
 * or going back is passed to the view model.
 */
using System;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Core.Views;
using Ralbebex.Mobile.Ui.ViewModels;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Views
{
    public partial class ConfirmMeasurePage : XamlViewBase
    {
        public static ConfirmMeasurePage Resolve(IUnityContainer container, Item item, Action onSubmit, Action onCancel = null)
        {
            var viewModel = container.Resolve<ConfirmMeasureViewModel>(
                new ParameterOverride("item", item),
                new ParameterOverride("onSubmit", onSubmit),
                new ParameterOverride("onCancel", onCancel ?? (() => { })));

            var page = container.Resolve<ConfirmMeasurePage>(new ParameterOverride("viewModel", viewModel));
            
            // This must run after the page is resolved, because the entry control exists only once
            // the page's constructor has called InitializeComponent.
            viewModel.MeasureEntry = page.MeasureEntry;
            
            return page;
        }

        #region Public Properties
        public ConfirmMeasureViewModel ViewModel => (ConfirmMeasureViewModel)XViewModel;
        #endregion

        #region Constructor / Destructor

        public ConfirmMeasurePage(ConfirmMeasureViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            Title = Localization.GetString("MeasureConfirm_Title");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            
            if(ViewModel.ItemModel.Item.IsScanned)
            {
                Resolver.Resolve<IPlatformSpecificService>().BadBeep(true);
            }

            MeasureEntry.Focus();
        }

        protected override bool OnNavigationBack()
        {
            ViewModel.OnBackButton();

            return true;
        }

        #endregion

        private void MeasureEntry_EntryCompleted(object sender, EventArgs e)
        {
            ViewModel.ConfirmExpectedMeasure();
        }
    }
}
