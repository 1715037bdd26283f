/*
 * Serves as a base page for DVSC screens built on a scannable view, and resolves the inspection
 * service once per instance during construction. Each time the page appears, it runs the base
 * appearing logic and then starts or stops GPS listening according to the view model's
 * GPSActionForScreen. Size changes keep IsPortrait current, and subclasses can rebuild the toolbar
 * with one localized "more" item.
 */
using System;
using System.Text;
using Ralbebex.Mobile.Core.Exceptions;
using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Services;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.Ui.Dvir.ViewModels;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls;
using Xamarin.Forms;
using GARVEVEX.Foundation.Ui.Controls.Utilities;

namespace Ralbebex.Mobile.Ui.Dvir.Views
{
    public class DvscViewBase : XScannableView
    {
        public bool IsPortrait { get; set; }

        private DvscViewModel ViewModel 
        {
            get { return XViewModel as DvscViewModel; }
        }

        // the service
        public Ralbebex.Mobile.Dvir.Interfaces.IInspectionService InspectionService { get; } = Resolver.Resolve<Ralbebex.Mobile.Dvir.Interfaces.IInspectionService>();

        public DvscViewBase(DvscViewModel viewModel) : base(viewModel)
        {
        }

        protected void CreateToolbarItems(Action onClick, bool refreshActive = false)
        {
            // Clearing first makes repeated calls replace the toolbar instead of adding
            // duplicates. With a null onClick, the page is left with no toolbar items.
            ToolbarItems.Clear();

            if(onClick != null)
            {
                var moreTxt = Localization.GetString("DashboardPage_MoreLabel", false);
                var moreImg = "MainMenu_Dotts.png";
                ToolbarUtil.AddToolbarItem(this, onClick, moreTxt, moreImg);
            }
        }

        private void PerformGPSAction()
        {
            // The two checks are independent, and any other GPSState value leaves listening
            // unchanged.
            if (ViewModel.GPSActionForScreen == ModelEnums.GPSState.StartGPS)
            {
                Resolver.Resolve<IDvscLocationService>().StartGpsListening();
            }

            if (ViewModel.GPSActionForScreen == ModelEnums.GPSState.StopGPS)
            {
                Resolver.Resolve<IDvscLocationService>().StopGPSListening();
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            PerformGPSAction();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // For example, 400 by 800 gives true, while equal sides count as landscape.
            IsPortrait = width < height;
        }

        protected override void UpdateBluetothConnectControl(bool connectIsVisible)
        {
        }
    }
}
