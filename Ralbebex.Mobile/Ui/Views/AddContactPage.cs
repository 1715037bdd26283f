/*
 * Builds a form page for adding a contact: first and last name entries, plus email and phone
 * entries unless Config.Is2020Mode is set, above a separator and a bottom button bar holding a
 * Done button. The view model goes to the base constructor and is read back through the ViewModel
 * property. When Done is tapped, the page asks the view model to validate. A null result accepts
 * the contact; any other result is shown in an error dialog.
 */
namespace Ralbebex.Mobile.Ui.Views
{
    using Ralbebex.Mobile.Ui.ViewModels;
    using Ralbebex.Mobile.Ui.UiElements;
    using GARVEVEX.Foundation.Ui.Dialogs;
    using Ralbebex.Mobile.UiControls.CSharpControls;
    using Xamarin.Forms;


    using Ralbebex.Mobile.Ui.Core.Extensions;
    using UiControls.Models;
    using UiControls.XamlControls;

    /// <summary>
    /// 	The add contact page
    /// </summary>
    public class AddContactPage : MlxViewBase
    {
        /// <summary>
        /// Gets the view model.
        /// </summary>
        /// <value>The view model.</value>
        public AddContactViewModel ViewModel
        {
            get
            {
                // The cast throws InvalidCastException if XViewModel holds anything other than an
                // AddContactViewModel.
                return (AddContactViewModel)this.XViewModel;
            }
        }

        #region constructors 

        /// <summary>
        /// Initializes a new instance of the <see cref="Ralbebex.Mobile.Ui.Views.AddContactPage"/> class.
        /// </summary>
        /// <param name="viewModel">View model.</param>
        public AddContactPage(AddContactViewModel viewModel)
            : base(viewModel)
        {
            // The content is built once, here. CreateContactEditor reads Config only at this
            // point, so a later change to Is2020Mode does not add or remove the email and phone
            // entries.
            this.InitializePage();

            this.Title = this.Localization.GetString("AddContact_Heading", false);
        }

        #endregion

        #region methods

        /// <summary>
        /// Initializes the page.
        /// </summary>
        protected void InitializePage()
        {
            // EndAndExpand on the inner stack pushes the separator and button bar to the bottom of
            // the page, with the editor kept at the top.
            this.Content = ApplicationColorExtensions.BindDefaultBackgroundColor(
                XScannableView.App,
                new VerticalStackLayout
                {
                    VerticalOptions = LayoutOptions.Fill,
                    Children =
                        {
                            this.CreateContactEditor(),

                            new VerticalStackLayout
                                {
                                    VerticalOptions = LayoutOptions.EndAndExpand,
                                    Children =
                                        {
                                            new XSeparator(10, "SectionOutlineColor"),
                                            this.BuildButtonBar()
                                        }
                                }
                        }
                });
        }

        /// <summary>
        /// Create contact editor
        /// </summary>
        /// <returns>The contact editor.</returns>
        private VerticalStackLayout CreateContactEditor()
        {
            VerticalStackLayout result = new VerticalStackLayout
                {
                    Padding = new Thickness(15, 10, 15, 10),
                    Children = 
                    {
                        this.BuildEntry("ContactFirstName", "AddContact_FirstName", "FirstName"),
                        this.BuildEntry("ContactLastName", "AddContact_LastName", "LastName"),
                    }
                };

            // In 2020 mode the editor keeps only the two name entries.
            if (!this.Config.Is2020Mode)
            {
                result.Children.Add(this.BuildEntry("ContactEmail", "AddContact_Email", "Email"));
                result.Children.Add(this.BuildEntry("ContactPhone", "AddContact_Phone", "PhoneNumber"));
            }

            return result;
        }

        /// <summary>
        /// Builds the bottom "Button" bar.
        /// </summary>
        /// <returns>The button bar.</returns>
        protected override PageButtonBar BuildButtonBar()
        {
            PageButtonBar buttonBar = base.BuildButtonBar();
            // The Done button is added to the bar that the base class builds, so any buttons the
            // base adds stay in place.
            buttonBar.AddDoneButton(this.OnDone, null, null, null);
            return buttonBar;
        }

        /// <summary>
        /// On done button clicked.
        /// </summary>
        protected void OnDone()
        {
            string validationResult = this.ViewModel.ValidateContact();
            // Only null counts as valid. Any non-null string, even an empty one, is treated as an
            // error message.
            if (validationResult == null)
            {
                this.ViewModel.AcceptContact();
            }
            else
            {
                // The validation text is passed to RawMessage exactly as the view model returned
                // it.
                var validationDialog = new ErrorDialog
                    {
                        RawMessage = validationResult
                    };
                validationDialog.Show();
            }
        }

        #endregion
    }
}
