/*
 * Builds a form for entering a new customer's contact details: six text entries and a country
 * picker in a vertically scrolling area, above a separator and a button bar held at the bottom of
 * the page. The view model is handed to the base class and read back through ViewModel. Pressing
 * Done asks it to validate the customer, and the customer is accepted only when validation
 * succeeds.
 */
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels.Payments;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.UiControls.XamlControls;
using GARVEVEX.Foundation.Ui.Controls;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views.Payments
{
    public class AddCustomerPage : MlxViewBase
    {
        public AddCustomerViewModel ViewModel
        {
            // Casts the view model given to the base constructor back to its concrete type; the
            // constructor only takes an AddCustomerViewModel, so the cast holds.
            get { return (AddCustomerViewModel)XViewModel; }
        }

        public AddCustomerPage(AddCustomerViewModel viewModel)
            : base(viewModel)
        {
            Title = Localization.GetString("AddCustomer_Heading");

            InitializePage();
        }

        protected void InitializePage()
        {
            var contactEditor = BuildContactEditor();
            var scrollContactEditor = new ScrollView()
            {
                Orientation = ScrollOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                IsClippedToBounds = true,
                Content = contactEditor
            };

            var pageButtonBar = BuildButtonBar();

            // EndAndExpand keeps the separator and buttons at the bottom while the scroll view
            // above fills the remaining height.
            var bottomLayout = new VerticalStackLayout()
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                Children =
                {
                    new XSectionSeparator(),
                    pageButtonBar
                }
            };

            var outerMostLayout = new VerticalStackLayout()
            {
                Children =
                {
                    scrollContactEditor,
                    bottomLayout
                },
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            Content = outerMostLayout;
        }

        private VerticalStackLayout BuildContactEditor()
        {
            var contactEditor = new VerticalStackLayout
            {
                Padding = new Thickness(15, 10, 15, 10),
                Children =
                {
                    BuildEntry("CustomerName", "AddCustomer_Name", "Name"),
                    BuildEntry("CustomerNumber", "AddCustomer_Number", "Number"),
                    BuildEntry("CustomerStreet", "AddCustomer_Street", "Street"),
                    BuildEntry("CustomerCity", "AddCustomer_City", "City"),
                    BuildEntry("CustomerState", "AddCustomer_State", "State"),
                    BuildEntry("CustomerZip", "AddCustomer_Zip", "Zip"),
                    BuilCountryField()
                },
            };

            return contactEditor;
        }

        private View BuilCountryField()
        {
            var field = new FormOptionMenu("AddCustomer_Country")
            {
                PromptText = "AddCustomer_Country",
                FieldTextPath = "Country",
                FieldText = "AddCustomer_SelectCountryButtonDefaultText",
            };

            // Casting null to Action<string> fixes which WithOptions overload receives the null
            // callback.
            return field.WithOptions(GetCountries(), (System.Action<string>)null);
        }

        private IEnumerable<string> GetCountries()
        {
            // Splits the localized list on commas and drops empty pieces before trimming, so "A,
            // B,,C" gives A, B and C. A piece made only of spaces, as in "A, ,B", survives the
            // split and comes out as an empty string.
            return Localization.GetString("AddCustomer_Countries").Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).Select(c => c.Trim());
        }

        protected override PageButtonBar BuildButtonBar()
        {
            var pageButtonBar = base.BuildButtonBar();

            pageButtonBar.AddDoneButton(OnDone);

            return pageButtonBar;
        }

        private void OnDone()
        {
            // When validation fails, AcceptCustomer is not called and the page stays as it is.
            if (ViewModel.ValidateCustomer())
            {
                ViewModel.AcceptCustomer();
            }
        }
    }
}
