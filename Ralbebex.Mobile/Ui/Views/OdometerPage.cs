/*
 * Shows an odometer entry screen whose content is rebuilt every time the page appears: the route
 * is resolved into the view model, the items are refreshed, and a list plus a confirm button
 * replace the page content. Each list row pairs a bold label with a numeric entry and a unit
 * label, and is bound to one item's Enabled, Value and PlaceHolder properties. Confirming works
 * two ways: pressing done in an entry, or the submit button. Both call ViewModel.Confirm. Going
 * back runs the view model's optional OnCancel callback.
 */
using System;
using System.Text;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using Ralbebex.Mobile.Ui.ViewModels;
using Xamarin.Forms;
using Unity;
using Ralbebex.Mobile.Core.Messages;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Ui.Core.Views;
using GARVEVEX.Foundation.Ui.Controls.Utilities;

namespace Ralbebex.Mobile.Ui.Views
{
    public class OdometerPage:MlxViewBase
    {
	    public Ralbebex.Mobile.Ui.ViewModels.OdometerViewModel ViewModel => (Ralbebex.Mobile.Ui.ViewModels.OdometerViewModel)XViewModel;

        public OdometerPage(OdometerViewModel viewModel):base(viewModel)
        {
        }

        /// <summary>
        /// Runs the cancel callback, if one is set, and then returns false. Nothing happens to the
        /// view model when OnCancel is null.
        /// </summary>
        protected override bool OnNavigationBack()
        {
            ViewModel.OnCancel?.Invoke();
            return false;
        }

        /// <summary>
        /// Rows are recycled (RecycleElement), so each cell's bindings are switched to a new item
        /// as the user scrolls. The template closure must therefore rely on bindings and not on any
        /// one item.
        /// </summary>
        ListView CreateListView()
        {
            var list = new ListView(ListViewCachingStrategy.RecycleElement);
            list.ItemTemplate = new DataTemplate(() =>
            {
                var odoLabel =
                    WithMargin(
                        WithLayoutOptions(
                            CreateDataLabel("Odometer_Odometer_Label", "Label", NamedSize.Medium, FontAttributes.Bold),
                            LayoutOptions.StartAndExpand, LayoutOptions.End),
                        new Thickness(-1, 0, 0, 0));

                var entry = new DoneEntry()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Keyboard = Keyboard.Numeric
                };
                // Field names are resolved against each row's item, not the page view model. A
                // disabled item gives a read-only entry.
                entry.SetBinding(VisualElement.IsEnabledProperty, "Enabled");
                entry.SetBinding(Entry.TextProperty, "Value");
                entry.SetBinding(Entry.PlaceholderProperty, "PlaceHolder");
                // Pressing done closes the keyboard and confirms straight away. This is the same
                // action the submit button runs.
                entry.Completed += (s, e) =>
                {
                    entry.Unfocus();
                    ViewModel.Confirm();
                };
	            // The unit text is fixed when the template is created, so a change to
	            // Config.MetricUnits takes effect only when the page is rebuilt.
	            string unitsKey = Config.MetricUnits ? "Odometer_Kilometers" : "Odometer_Miles";
                var unitLbl = WithLayoutOptions(CreateLabel("Odometer_Odometer_Unit", Localization.GetString(unitsKey), NamedSize.Default, FontAttributes.None),
		            LayoutOptions.End, LayoutOptions.Center);

                var entrySl = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.Center,
                    Children = {entry, unitLbl}
                };
                var cell = new ViewCell()
                {
                    View = new StackLayout()
                    {
                        Orientation = StackOrientation.Vertical,    
                        Padding = new Thickness( 5),
                        Children = {odoLabel, entrySl}
                    }
                };
                // Gives focus only to enabled entries, which brings up the numeric keyboard as
                // soon as an editable row is shown.
                cell.Appearing += (object sender, EventArgs e) =>
                {
                    if (entry.IsEnabled)
                    {
                        entry.Focus();
                    }
                };
                return cell;
            });
            // Clears the selection at once so rows never stay highlighted, and tapping the same
            // row again raises a new selection.
            list.ItemSelected += (sender, args) =>
            {
                ((ListView)sender).SelectedItem = null;
            };
            list.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "Items");
            list.HasUnevenRows = true;
            list.VerticalOptions = LayoutOptions.StartAndExpand;
            return list;
        }

        private void BuildPage()
        {
            Title = Localization.GetString("Odometer_Title");
            // The route is set before UpdateItems runs, and the items are refreshed before the new
            // list binds to Items.
            ViewModel.Route = Container.Resolve<IRoute>();
            ViewModel.UpdateItems();
            var lv = CreateListView();
            // The flag is set and its change is raised before the button is built. The button's
            // enable predicate reads the flag each time it is evaluated.
            ViewModel.ConfirmButtonEnabled = true;
            ViewModel.OnPropertyChanged("ConfirmButtonEnabled");
            var confirmButton = BuildSubmitButton("Odometer_Submit", "Odometer_Confirm", ViewModel.Confirm,
                () => ViewModel.ConfirmButtonEnabled);
            var layout = new StackLayout() {Orientation = StackOrientation.Vertical,Children = {lv, confirmButton}};
            Content = layout;
        }

        protected override void OnAppearing()
        {   
            base.OnAppearing();
            BuildPage();
        }
    }
}
