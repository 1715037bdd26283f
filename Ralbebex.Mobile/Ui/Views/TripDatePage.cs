/*
 * Builds a page for choosing a trip date, once, in the constructor, after the view model has
 * loaded its data. The date picker's range comes from the view model's MinTripDate and MaxTripDate
 * at build time. Its value is bound to TripDate. On each appearance the busy state is cleared and
 * the view model is assigned as the binding context. Done is forwarded to the view model.
 */
using Xamarin.Forms;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.UiControls.CSharpControls;

namespace Ralbebex.Mobile.Ui.Views
{
    /// <summary>
    /// View for selecting and entering Trip Date
    /// </summary>
    public class TripDatePage : MlxViewBase
    {
        protected override bool SetBindingContextManually
        {
            // Returns true. OnAppearing below assigns BindingContext itself.
            get { return true; }
        }

        public TripDateViewModel ViewModel
        {
            get { return (TripDateViewModel)XViewModel; }
        }

        public TripDatePage(TripDateViewModel viewModel) : base(viewModel)
        {
			// Must run before BuildPage, because the picker reads MinTripDate and MaxTripDate once
			// while it is being built.
			ViewModel.LoadData();
            BuildPage();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.SetBusy(false);
            // The TripDate binding and the label binding resolve only once this assignment is
            // made.
            BindingContext = ViewModel;
        }

        private void BuildPage()
        {
            Title = Localization.GetString("TripDatePage_Title");
            var inner = new UiElements.VerticalStackLayout
            {
                Padding = new Thickness(10, 10, 10, 10),
                VerticalOptions = LayoutOptions.StartAndExpand,
                Children =
                        {
                            BuildTripDateLabelField(),
                            BuildDatePicker()
                        }
            };

            // The inner form sits at the top, and the button bar's EndAndExpand container pushes
            // it to the bottom of the page.
            var outer = new UiElements.VerticalStackLayout
            {
                Children =
                {
                    inner,

                    new UiElements.VerticalStackLayout
                    {
                        VerticalOptions = LayoutOptions.EndAndExpand,
                        Children =
                        {
                            BuildButtonBar()
                        }
                    }
                }
            };



            Content = outer;
        }

        protected View BuildTripDateLabelField()
        {
            var tripDateLabel = CreateLabel("TripDate_TripDate", "TripDatePage_Label", NamedSize.Small, FontAttributes.Bold);
            return WithMargin(tripDateLabel, new Thickness(0, 10));
        }

        protected View BuildDatePicker()
        {
            var datePicker = new DatePicker
            {
                Format = "D",
                MinimumDate = ViewModel.MinTripDate,
                MaximumDate = ViewModel.MaxTripDate };

            datePicker.SetBinding(DatePicker.DateProperty, "TripDate");

            return datePicker;
        }

        protected override PageButtonBar BuildButtonBar()
        {
            var bar = base.BuildButtonBar();
            bar.AddDoneButton(OnDone);
            return bar;
        }

        protected void OnDone()
        {
            ViewModel.OnDone();
        }
    }
}
