/*
 * A photo page for a list of routing items, built around a PhotosViewModel that holds the photos.
 * Launch resolves the view model and page from a Unity container, hands the page back to the view
 * model and opens it on the main thread. If the page appears with no photos, it starts taking one
 * at once, and back navigation is left to the view model's discard logic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Core.Views;
using Ralbebex.Mobile.Ui.ViewModels;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Views
{
    public partial class PhotosView : XamlViewBase
    {
        public PhotosViewModel ViewModel => (PhotosViewModel) XViewModel;
        
        public PhotosView(PhotosViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
            Title = Localization.GetString("Photos_PageTitle", false);
        }
        
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The page is hidden while TakePhoto runs, so an empty list is not shown, and it is
            // shown again once the call completes.
            if (!ViewModel.Photos.Any())
            {
                IsVisible = false;
                await ViewModel.TakePhoto();
                IsVisible = true;
            }
        }
        
        public async Task ScrollToBottom(bool animated = true)
        {
            var lastItem = listView.ItemsSource.Cast<object>().LastOrDefault();
            // An empty list has no last item, so there is nothing to scroll to.
            if (lastItem == null) return;
            listView.ScrollTo(lastItem, ScrollToPosition.MakeVisible, animated: animated);
            // The same item is scrolled to a second time after a 500 ms delay.
            await Task.Delay(500); 
            listView.ScrollTo(lastItem, ScrollToPosition.MakeVisible, animated: animated);
        }
        
        protected override bool OnNavigationBack()
        {
            // The result of the view model's discard check goes back to the base class's
            // back-navigation handling.
            return ViewModel.OnDiscardChanges();
        }
        
        public static void Launch(IUnityContainer container, List<Item> items)
        {
            // A null or empty list opens no page.
            if(items == null || !items.Any()) return;
         
            // The override names must match the constructor parameter names "items" and
            // "viewModel".
            var viewModel = container.Resolve<PhotosViewModel>(new ParameterOverride("items", items));
            
            var view =  container.Resolve<PhotosView>(new ParameterOverride("viewModel", viewModel));
            var navigation = view.Navigation;
            // The page is set on the view model before launch.
            viewModel.Page = view;
            navigation.LaunchPageOnMainThread(view);
        }
    }
}
