/*
 * Shows a read-only review of the same PaymentsViewModel used by the list and credit pages. Each
 * appearance reloads the data and rebuilds the content. A tapped row is deselected at once, so
 * nothing stays selected. The button bar is built from scratch with a review-items button and
 * Done, and Done hands control to ViewModel.OnDone without navigating itself.
 */
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using Ralbebex.Mobile.Ui.ViewModels.Payments;
using Ralbebex.Mobile.Ui.Views.Xaml;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.Ui.UiElements;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views.Payments
{
   public class PaymentReviewPage : PaymentsPageBase
   {
      // ======================================================================
      // Properties
      // ======================================================================

      public PaymentsViewModel ViewModel => (PaymentsViewModel)XViewModel;

      // ======================================================================
      // Styles
      // ======================================================================

      protected Color RowSeparatorColor { get; set; }

      // ======================================================================
      // UI Elements
      // ======================================================================

      protected PaymentTransactionList TransactionList { get; set; }

      // ======================================================================
      // Button Bars
      // ----------------------------------------------------------------------

      protected View DetailsButton { get; set; }
      protected View DeleteButton { get; set; }

      // ======================================================================
      // Constructor
      // ======================================================================

      public PaymentReviewPage(PaymentsViewModel viewModel)
         : base(viewModel)
      {
         Title = Localization.GetString("PaymentReview_Title");
      }

      // ======================================================================
      // Initialization
      // ======================================================================

      protected override View BuildTopBlock()
      {
         return new PaymentTotalsGrid(ViewModel);
      }

      protected override View BuildMiddleBlock()
      {
         // The list takes its colors from named formatter keys, so this page can look different
         // from the payment list.
         TransactionList = new PaymentTransactionList(this, ViewModel)
         {
            OnSelectedItem = (PaymentScrollList.OnSelectedItemDelegate)OnSelectedItem,
            DataBackgroundColor = Formatter.GetColor("PaymentReview_List_DataBackgroundColor"),

            DataTextColor = Formatter.GetColor("PaymentReview_List_DataTextColor")
         };

         return TransactionList;
      }

      protected void OnSelectedItem(object obj)
      {
         // Clearing the selection raises ItemSelected again with null, which comes back here and
         // sets null again with no further effect.
         TransactionList.DetailList.SelectedItem = null;
      }

      // =========================================================================
      // Button bar
      // =========================================================================

      protected override Ralbebex.Mobile.UiControls.CSharpControls.PageButtonBar BuildButtonBar()
      {
         // A new bar is created instead of calling base.BuildButtonBar, so buttons that the base
         // class would add are left out.
         var buttonBar = new PageButtonBar();

         buttonBar.AddButton("ItemList_ReviewItems", "List.png", () =>
         {
            Navigation.PushAsync<ItemListReviewPage>();
         });

         buttonBar.AddDoneButton(OnDone);

         return buttonBar;
      }

      private void OnDone()
      {
         // No navigation happens here; what follows Done is left to the view model.
         ViewModel.OnDone();
      }

      protected override void OnAppearing()
      {
         base.OnAppearing();

         // Data is reloaded before the content is rebuilt, so returning from another page shows
         // current totals.
         ViewModel.LoadData();
         Content = BuildContent();

         if (Config.DisplayTimeAtStop) { CreateToolbar(); }

         if (Config.DisplayTimeAtStop) { CreateToolbar(); }
      }

      // ======================================================================
      // Resolver
      // ======================================================================

      public static PaymentReviewPage Resolve(IUnityContainer container, PaymentsViewModel paymentsViewModel)
      {
         // No new view model is made; the caller's instance is shared.
         return container.Resolve<PaymentReviewPage>(new ParameterOverride("viewModel", paymentsViewModel));
      }
   }
}
