/*
 * Collects an authorization code before a credit payment is applied. The constructor loads the
 * view model's data and then builds the page through the base class, using these overrides for the
 * totals header, the scrolling form and the button bar. Each keystroke in the code field re-raises
 * DoneButtonEnabled, so the Done button bound to that name updates as the user types. Done lets
 * the view model finish and then opens the review page on the same shared PaymentsViewModel.
 */
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Ui.ViewModels.Payments;
using Ralbebex.Mobile.Ui.UiElements;
using Unity;
using Xamarin.Forms;
using Unity.Resolution;

namespace Ralbebex.Mobile.Ui.Views.Payments
{
   public class PaymentCreditAuthPage : PaymentsPageBase
   {
      // ======================================================================
      // Properties
      // ======================================================================

      public PaymentCreditAuthViewModel ViewModel => (PaymentCreditAuthViewModel)XViewModel;
 
      // ======================================================================
      // Elements
      // ====================================================================== 

      // FormTextEntryField - Auth Code
      // --------------------------------------------------------------------

      protected FormTextEntryField AuthCodeField { get; set; }
      
      // ======================================================================
      // Constructor
      // ======================================================================

      public PaymentCreditAuthPage(PaymentCreditAuthViewModel viewModel)
         : base(viewModel)
      {
         Title = Localization.GetString("PaymentCreditAuth_Title");

         // Data is loaded before BuildContent so the bindings created during the build see
         // populated values.
         ViewModel.LoadData();
         Content = BuildContent();
      }

      // ======================================================================
      // Initialization
      // ======================================================================

      protected override View BuildTopBlock()
      {
         // The totals come from the shared PaymentsViewModel, not from this page's own view model.
         return new PaymentTotalsGrid(ViewModel.PaymentsViewModel);
      }

      protected override View BuildMiddleBlock()
      {
         // The scroller keeps the field and the call view reachable on short screens or when the
         // keyboard is open.
         var scroller = new ScrollView
         {
            VerticalOptions = LayoutOptions.FillAndExpand,
            Orientation = ScrollOrientation.Vertical,
            IsClippedToBounds = true,
            Content = new VerticalStackLayout
            {
               VerticalOptions = LayoutOptions.FillAndExpand,
               Padding = new Thickness(5, 5, 5, 5),
               Children =
               {
                  BuildAuthCodeField(),
                  BuildAuthCallLabel()
               }
            }
         };

         return scroller;
      }

      protected override void OnAppearing()
      {
         base.OnAppearing();
         // AuthCodeField exists only after BuildContent has run in the constructor; focusing it
         // here opens the keyboard when the page shows.
         AuthCodeField.Focus();
      }

      // ======================================================================
      // Callbacks
      // ======================================================================

      protected StackLayout BuildAuthCodeField()
      {
         // The field's text binds to AuthNumber by name, and OnTextChanged runs on every edit.
         AuthCodeField = new FormTextEntryField("PaymentCreditAuth_AuthCode")
         {
            PromptText = "PaymentAdd_AuthCode",
            FieldTextPath = nameof(ViewModel.AuthNumber),
            OnFieldTextChanged = OnTextChanged
         };

         return AuthCodeField;
      }

      protected View BuildAuthCallLabel()
      {
         return new AuthenticationCallView(Config, Localization);
      }

      // =========================================================================
      // Button bar
      // =========================================================================

      protected override Ralbebex.Mobile.UiControls.CSharpControls.PageButtonBar BuildButtonBar()
      {
         var buttonBar = base.BuildButtonBar();
         // The enabled state binds by the string name "DoneButtonEnabled", which must stay equal
         // to the view model property name.
         buttonBar.AddDoneButton(OnDone, "DoneButtonEnabled");
         return buttonBar;
      }

      // =========================================================================
      // Callbacks
      // =========================================================================

      private void OnDone()
      {
         ViewModel.OnDone();

         // The review page gets the same PaymentsViewModel, so it reflects whatever
         // ViewModel.OnDone just changed.
         PaymentReviewPage view = PaymentReviewPage.Resolve(Container, ViewModel.PaymentsViewModel);
         GoToPage(view);
      }

      protected void OnTextChanged(object sender, TextChangedEventArgs e)
      {
         // Raised on every edit so the bound Done button re-reads DoneButtonEnabled even when the
         // view model does not raise it itself.
         ViewModel.OnPropertyChanged(nameof(PaymentCreditAuthViewModel.DoneButtonEnabled));
      }

      // ======================================================================
      // Resolver
      // ======================================================================

      public static PaymentCreditAuthPage Resolve(IUnityContainer container, PaymentsViewModel paymentsViewModel)
      {
         // Create a view model for this page.

         var viewModel = container.BuildUp(new PaymentCreditAuthViewModel(paymentsViewModel));

         // The override name must match the constructor parameter name "viewModel".
         return container.Resolve<PaymentCreditAuthPage>(new ParameterOverride("viewModel", viewModel));
      }
   }
}
