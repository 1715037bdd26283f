/*
 * Edits the credit authorization number kept on the shared processor's stop invoice. The
 * constructor copies the stored number in, Done is enabled only once a number is entered, and
 * OnDone writes the number back to the invoice.
 */
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Ui.ViewModels;

namespace Ralbebex.Mobile.Ui.ViewModels.Payments
{
    public class PaymentCreditAuthViewModel : MlxViewModel
    {
        public PaymentCreditAuthViewModel(PaymentsViewModel paymentsViewModel)
        {
            PaymentsViewModel = paymentsViewModel;
            AuthNumber = PaymentsViewModel.PaymentProcessor.Stop.StopInvoice.CreditAuthNumber;
        }

        public PaymentsViewModel PaymentsViewModel { get; set; }

        private string _authNumber;
        public string AuthNumber
        {
            get { return _authNumber; }
            set
            {
                _authNumber = value;
                OnPropertyChanged("AuthNumber");
            }
        }

        public void OnAuthNumberChanged()
        {
            OnPropertyChanged("AuthNumber");
        }

        /// <summary>
        /// Only raises change notifications for the total and due amounts so a bound view refreshes
        /// them.
        /// </summary>
        public void LoadData()
        {
            OnPropertyChanged("TotalAmount");
            OnPropertyChanged("DueAmount");
        }

        public bool DoneButtonEnabled
        {
            get { return !string.IsNullOrEmpty(AuthNumber); }
        }

        public void OnDone()
        {
            PaymentsViewModel.PaymentProcessor.Stop.StopInvoice.CreditAuthNumber = AuthNumber;
        }
    }
}
