/*
 * Lists the payment transactions held by PaymentsViewModel and routes the user to add, inspect or
 * delete payments, or on to review. The selected row decides which of the Details and Delete
 * buttons are shown. Done checks the amount still due: if it is above zero and adding is enabled,
 * the user is asked either to apply credit or to add a payment; otherwise the review page opens.
 * Applying credit opens the authorization page when the view model requires it, otherwise the
 * review page. Each time the page appears it reloads the data, rebuilds the content and clears the
 * selection.
 */
using System;
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using Ralbebex.Mobile.Ui.ViewModels.Payments;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.Ui.UiElements;
using Unity;
using Xamarin.Forms;
using Ralbebex.Mobile.Routing.Model.Enums.Payments;
using Unity.Resolution;

namespace Ralbebex.Mobile.Ui.Views.Payments
{
   public class PaymentListPage : PaymentsPageBase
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

      protected View AddButton { get; set; }
      protected View DetailsButton { get; set; }
      protected View DeleteButton { get; set; }
      protected View PhotosButton { get; set; }
      protected View DoneButton { get; set; }

      // ======================================================================
      // Constructor
      // ======================================================================

      public PaymentListPage(PaymentsViewModel viewModel)
         : base(viewModel)
      {
         Title = Localization.GetString("PaymentList_Title");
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
         TransactionList = new PaymentTransactionList(this, ViewModel)
         {
            OnSelectedItem = (PaymentScrollList.OnSelectedItemDelegate)OnSelectedItem
         };

         return TransactionList;
      }

      protected PaymentListItem SelectedItem { get; set; }

      protected void OnSelectedItem(object obj)
      {
         // Using "as" turns anything that is not a PaymentListItem into null, which hides both
         // buttons below.
         var selectedItem = obj as PaymentListItem;
         SelectedItem = selectedItem;

         // Details shows only for credit entries tied to a job; Delete shows only for entries that
         // are not credits. The two are never shown together.
         DetailsButton.IsVisible = ((SelectedItem != null) && (SelectedItem.PaymentType == PaymentType.Credit) && (SelectedItem.JobDbId != null));
         DeleteButton.IsVisible = ((SelectedItem != null) && (SelectedItem.PaymentType != PaymentType.Credit));
      }

      // =========================================================================
      // Button bar
      // =========================================================================

      protected override Ralbebex.Mobile.UiControls.CSharpControls.PageButtonBar BuildButtonBar()
      {
         var buttonBar = base.BuildButtonBar();

         AddButton = buttonBar.AddButton("Payments_Add", "FD_Add.png", OnAdd, "AddPaymentEnabled", null, null, false);
         DetailsButton = buttonBar.AddButton("Common_Details", "List.png", OnDetail, null, null, null, false);
         DeleteButton = buttonBar.AddButton("Payments_Delete", "ic_action_cancel.png", OnDelete, null, null, null, false);

         // The photo button is added only when stops allow images; otherwise PhotosButton stays
         // null.
         if (Config.MaxImagesPerStop > 0)
         {
            PhotosButton = buttonBar.AddButton("PageButtonBar_Photos", "Photos_PageTitle", "FD_Camera.png", () =>
               PhotosView.Launch(Container, ViewModel.Route.SelectedStop.Items),
               null,
               null,
               null,
               false);
         }

         DoneButton = buttonBar.AddDoneButton(OnDone, "DoneIsVisible");

         // Both buttons start hidden and only OnSelectedItem reveals them.
         DetailsButton.IsVisible = false;
         DeleteButton.IsVisible = false;

         return buttonBar;
      }

      private void OnAdd()
      {

         // A selected row passes its job id to the add page; with no selection the id is null.
         var jobId = SelectedItem != null ? SelectedItem.JobDbId : null;

         var view = AddPaymentPage.Resolve(Container, ViewModel, jobId);
         GoToPage(view);
      }

      private void OnDelete()
      {
         var dialog = new YesNoDialog //Display primary OK/Cancel dialog
         {
            Title = Title,
            Message = "Payments_VerifyDelete",
            OnOk = () =>
            {
               // After the delete the data is reloaded and the page content rebuilt, so the list
               // reflects the change.
               ViewModel.Delete(SelectedItem);
               ViewModel.LoadData();
               Content = BuildContent();
            }
         };

         dialog.Show();
      }

      private void OnDetail()
      {
         var jobId = SelectedItem != null ? SelectedItem.JobDbId : null;

         // Details needs a job id; with no selection or no job id the tap does nothing.
         if (jobId != null)
         {
            var view = JobPaymentDetailPage.Resolve(Container, ViewModel, jobId);
            GoToPage(view);
         }
      }

      private void OnDone()
      {
         // For example, 12.50 still due with adding enabled leads to one of the dialogs, while 0
         // due, or adding disabled, goes straight to review.
         if (Currency.ToDecimal(ViewModel.DueAmount) > 0 && ViewModel.AddPaymentEnabled)
         {
            if (ViewModel.IsCreditPaymentAllowed)
            {
               var dialog = new YesNoDialog
               {
                  Title = Title,
                  Message = "Payments_ApplyCredit",
                  OnOk = ApplyCredit
               };
               dialog.Show();
            }
            else
            {
               // When credit is not allowed, confirming the alert opens the add-payment page.
               var dialog = new AlertDialog()
               {
                  Message = "Payments_PaymentRequired",
                  OnOk = OnAdd
               };

               dialog.Show();
            }
         }
         else
         {
            GoToNextScreen();
         }
      }

      protected void ApplyCredit()
      {
         if (ViewModel.AuthRequired)
         {
            var authView = PaymentCreditAuthPage.Resolve(Container, ViewModel);
            GoToPage(authView);
         }
         else
         {
            GoToNextScreen();
         }
      }

      protected void GoToNextScreen()
      {
         var view = PaymentReviewPage.Resolve(Container, ViewModel);
         GoToPage(view);
      }

      protected override void OnAppearing()
      {
         base.OnAppearing();

         if (Config.DisplayTimeAtStop) { CreateToolbar(); }

         // A load failure is logged and reported, but the content is still rebuilt from whatever
         // the view model holds.
         try
         {
            ViewModel.LoadData();
         }
         catch (Exception ex)
         {
            Logger.Error(ex, "Payment processing error");

            var dialog = new ErrorDialog
            {
               Message = "Payment_ProcessingError"
            };

            dialog.Show();
         }

         Content = BuildContent();

         // The rebuilt list starts with nothing selected, so the stale selection is dropped to
         // match it.
         SelectedItem = null;
      }
   }
}
