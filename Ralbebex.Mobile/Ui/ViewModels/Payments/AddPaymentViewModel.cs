/*
 * Backs the screen for recording one payment, either against the current stop (for the whole stop
 * or one job) or as an ad hoc payment for a chosen customer. It shares a PaymentProcessor with the
 * parent PaymentsViewModel and gets totals, dues, allowed payment types and authorization rules
 * from a PaymentAddUtil built on that processor. LoadData must run first to build the job list and
 * pick the starting scope. The view then sets scope, type, amount and reference numbers, and each
 * change raises the dependent visibility and enablement properties. ValidatePayment builds the
 * Payment object, which PaymentExceedsDue and SavePayment then read.
 */
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Enums.Payments;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Models.Payments;
using Ralbebex.Mobile.Routing.Payments.Processor;
using Ralbebex.Mobile.Ui.Enums;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Views.Payments;
using Unity;
using Unity.Resolution;
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Ralbebex.Mobile.Ui.ViewModels.Payments
{
    public class AddPaymentViewModel : PaymentsViewModelBase, IPaymentReviewButtonVisible
    {
        public PaymentsViewModel PaymentsViewModel { get; set; }

        /// <summary>
        /// For a stop payment the auth number is prefilled from the stop invoice, and reading
        /// PaymentProcessor here may create the shared processor. An ad hoc payment skips that and
        /// fixes the scope to AdHoc. AddUtil is built last because it wraps the processor.
        /// </summary>
        public AddPaymentViewModel(PaymentsViewModel paymentsViewModel, string initialJobDbId, bool isAdhoc)
        {
            PaymentsViewModel = paymentsViewModel;
            InitialJobDbId = initialJobDbId;
            IsAdHocPayment = isAdhoc;

            if (!IsAdHocPayment)
            {
                AuthNumber = PaymentProcessor.Stop.StopInvoice.CreditAuthNumber;
            }
            else
            {
                PaymentForType = PaymentForType.AdHoc;
            }
            AddUtil = new PaymentAddUtil(PaymentProcessor);
        }

        public bool IsAdHocPayment { get; private set; }

        /// <summary>
        /// The processor is created lazily and stored on the parent view model, so this screen and
        /// the parent work on the same instance.
        /// </summary>
        public PaymentProcessor PaymentProcessor
        {
            get
            {
                if (PaymentsViewModel.PaymentProcessor == null)
                {
                    PaymentsViewModel.PaymentProcessor = PaymentProcessor.Create(PaymentsViewModel.Container);
                }
                return PaymentsViewModel.PaymentProcessor;
            }
        }

        protected PaymentAddUtil AddUtil { get; set; }

        /// <summary>
        /// In OneJob scope this shows the selected job's own total, or "???" when the processor has
        /// no entry for that job. Other scopes defer to the parent's stop total. The setter is a
        /// no-op, so the value is always computed.
        /// </summary>
        public override string TotalAmount
        {
            get
            {
                if (PaymentForType == PaymentForType.OneJob)
                {
                    JobPaymentInfo paymentInfo = PaymentProcessor.JobPaymentInfoList.GetInfoForJob(Job);
                    if (paymentInfo == null)
                        return "???";
                    return paymentInfo.Total.ToCurrency();
                }
                else
                    return PaymentsViewModel.TotalAmount;
            }
            set { }
        }

        public override string DueAmount
        {
            get
            {
                if (PaymentForType == PaymentForType.OneJob)
                {
                    JobPaymentInfo paymentInfo = PaymentProcessor.JobPaymentInfoList.GetInfoForJob(Job);
                    if (paymentInfo == null)
                        return "???";
                    return paymentInfo.Due.ToCurrency();
                }
                else
                    return PaymentsViewModel.DueAmount;
            }
            set { }
        }

        public override bool TopBlockEnabled
        {
            get { return PaymentForType != PaymentForType.AdHoc; }
        }

        public override bool TopBlockVisible
        {
            get { return !IsAdHocPayment; }
        }

        /// <summary>
        /// Defaults to Stop. Every assignment raises OnAddPropsChanged, because most visibility
        /// flags and DoneButtonEnabled depend on the scope.
        /// </summary>
        private PaymentForType _paymentForType = PaymentForType.Stop;
        public PaymentForType PaymentForType
        {
            get { return _paymentForType; }
            set
            {
                _paymentForType = value;
                OnAddPropsChanged();
            }
        }

        public bool PaymentForTypeIsVisible
        {
            get { return !IsAdHocPayment; }
        }

        public string PaymentForTypeText
        {
            get { return Localization.GetEnumString(PaymentForType); }
            // The view passes back the enum name as text, which is parsed and routed through the
            // PaymentForType setter so the usual change notifications fire.
            set { PaymentForType = value.Parse<PaymentForType>(); }
        }

        private PaymentType _paymentType;
        public PaymentType PaymentType
        {
            get { return _paymentType; }
            set
            {
                _paymentType = value;
                OnAddPropsChanged();
            }
        }

        public string PaymentTypeText
        {
            get { return Localization.GetEnumString(PaymentType); }
            set { PaymentType = value.Parse<PaymentType>(); }
        }

        /// <summary>
        /// True once SetCustomer or other route code has selected a stop, for example when an ad
        /// hoc customer matches a stop on the serviced trip.
        /// </summary>
        public bool ReviewItemsButtonVisible => Container.Resolve<IRoute>().SelectedStop != null;

        protected string InitialJobDbId { get; set; }

        public List<Job> Jobs { get; set; }

        private Job _job;
        public Job Job
        {
            get { return _job; }
            set
            {
                _job = value;
                OnPropertyChanged("JobName");
                TopBlockPropertiesChanged();
            }
        }

        public string JobName
        {
            get { return Job == null ? "" : Job.JobName; }
        }

        public bool IsJobMenuVisible
        {
            get { return PaymentForType == PaymentForType.OneJob && !IsAdHocPayment; }
        }

        public string AdHocJobName { get; set; }

        public bool IsAdHocJobNameVisible
        {
            get { return PaymentForType == PaymentForType.AdHoc; }
        }

        public decimal PaymentAmount { get; set; }

        /// <summary>
        /// A text that does not parse sets the amount to 0, and 0 displays as an empty string,
        /// which keeps DoneButtonEnabled false. For example, "12.50" stores 12.50 and displays it
        /// as currency, while "abc" stores 0 and displays "".
        /// </summary>
        public string PaymentAmountStr
        {
            get { return PaymentAmount == 0 ? "" : PaymentAmount.ToCurrency(); }
            set
            {
                decimal dec;
                if (decimal.TryParse(value, out dec))
                    PaymentAmount = dec;
                else
                    PaymentAmount = 0;
            }
        }

        public bool PaymentAmountIsVisible
        {
            get
            {
                return (PaymentType != PaymentType.Unknown);
            }
        }

        public string CheckNumber { get; set; }

        public bool CheckNumberIsVisible
        {
            get
            {
                return (PaymentType == PaymentType.Check);
            }
        }

        public string CreditMemoNumber { get; set; }

        public bool CreditMemoNumberIsVisible
        {
            get
            {
                return (PaymentType == PaymentType.CreditMemo);
            }
        }

        private string _authNumber;
        public string AuthNumber
        {
            get { return _authNumber; }
            set
            {
                _authNumber = value;
                OnPropertyChanged("AuthNumber");
                OnPropertyChanged("AuthNumberIsVisible");
            }
        }

        public bool AuthNumberIsVisible
        {
            get { return AuthorizationRequired(PaymentType); }
        }

        /// <summary>
        /// If no authorization phone number is configured, a fixed default number is put into the
        /// localized message.
        /// </summary>
        public string AuthCallMessage
        {
            get
            {
                string phoneNumStr = string.IsNullOrEmpty(Config.PaymentAuthPhoneNum) ? "888 888-8888" : Config.PaymentAuthPhoneNum;
                return Localization.Format("PaymentAdd_AuthCallMessage", phoneNumStr);
            }
        }

        public void PaymentForPropsChanged()
        {
            OnPropertyChanged("PaymentForType");
        }

        private Customer _customer;
        public string CustomerNameText
        {
            get
            {
                return _customer?.Name ?? Localization.GetString("PaymentAdd_SelectCustomerButtonDefaultText", false);
            }
            private set
            {
                _customer.Name = value;
                OnPropertyChanged("CustomerNameText");
                OnPropertyChanged("DoneButtonEnabled");
            }
        }

        public string CustomerNumberText
        {
            get
            {
                return _customer?.Number;
            }
            private set
            {
                _customer.Number = value;
                OnPropertyChanged("CustomerNumberText");
            }
        }

        public bool CustomerNumberIsEnabled
        {
            get { return false; }
        }

        public bool CustomerIsVisible { get { return IsAdHocPayment; } }

        /// <summary>
        /// Raises every property that depends on scope, payment type or customer, including
        /// DoneButtonEnabled, so the view re-evaluates the whole form after one change.
        /// </summary>
        public void OnAddPropsChanged()
        {
            OnPropertyChanged("CustomerNameText");
            OnPropertyChanged("PaymentForTypeText");
            OnPropertyChanged("PaymentTypeText");
            OnPropertyChanged("PaymentAmountStr");
            OnPropertyChanged("JobName");
            OnPropertyChanged("AuthNumber");
            OnPropertyChanged("CustomerIsVisible");
            OnPropertyChanged("PaymentAmountIsVisible");
            OnPropertyChanged("CheckNumberIsVisible");
            OnPropertyChanged("CreditMemoNumberIsVisible");
            OnPropertyChanged("IsJobMenuVisible");
            OnPropertyChanged("IsAdHocJobNameVisible");
            OnPropertyChanged("AuthNumberIsVisible");
            OnPropertyChanged("DoneButtonEnabled");
            TopBlockPropertiesChanged();
        }

        /// <summary>
        /// When AddUtil reports OrderNotOnStopExclusive, only AdHoc is offered. Otherwise OneJob
        /// needs at least one job in Jobs, and all other scopes are allowed.
        /// </summary>
        public bool PaymentForTypeAllowed(PaymentForType forType)
        {
            if (AddUtil.OrderNotOnStopExclusive)
                return forType == PaymentForType.AdHoc;

            if ((forType == PaymentForType.OneJob) && ((Jobs == null) || (Jobs.Count == 0)))
                return false;

            return true;
        }

        public Customer Customer
        {
            get { return _customer; }
        }

        /// <summary>
        /// Unknown never needs authorization. Other types defer to AddUtil, using the current scope
        /// and job, so the answer can change when either changes.
        /// </summary>
        public bool AuthorizationRequired(PaymentType paymentType)
        {
            if (paymentType == PaymentType.Unknown)
                return false;

            return AddUtil.PaymentTypeAuthRequired(paymentType, PaymentForType, Job);
        }

        /// <summary>
        /// Unknown and ManualEntry are never offered on this screen. Every other type is checked by
        /// AddUtil against the current scope and job.
        /// </summary>
        public bool PaymentTypeAllowed(PaymentType paymentType)
        {
            switch (paymentType)
            {
                case PaymentType.Unknown:
                case PaymentType.ManualEntry:
                    return false;
            }
            return AddUtil.PaymentTypeAllowed(paymentType, PaymentForType, Job);
        }

        /// <summary>
        /// Returns null for a type that is not allowed, so callers can drop it from the menu. In
        /// Stop scope the entry also carries the stop's running total for that payment type,
        /// formatted through a localized pattern.
        /// </summary>
        public string GetPaymentTypeMenuEntry(PaymentType paymentType)
        {
            string retStr = null;
            if (PaymentTypeAllowed(paymentType))
            {
                retStr = Localization.GetEnumString(paymentType);
                if (PaymentForType == PaymentForType.Stop)
                {
                    string totalStr = AddUtil.GetPaymentTypeTotals(paymentType).ToCurrency();
                    retStr = Localization.Format("PaymentAdd_PaymentTypeMenuFormat", retStr, totalStr);
                }
            }
            return retStr;
        }

        /// <summary>
        /// In the exclusive ad hoc case no job list is built, so Jobs stays unset.
        /// </summary>
        public void LoadData()
        {
            if (AddUtil.OrderNotOnStopExclusive)
            {
                PaymentForType = PaymentForType.AdHoc;
            }
            else
            {
                BuildJobsList();
                // A single job is chosen automatically. Otherwise the job whose Id matches the id
                // passed to the constructor is preselected, if any.
                if (Jobs.Count == 1)
                    Job = Jobs[0];
                else if (InitialJobDbId != null && Jobs != null)
                {
                    Job = Jobs.Find(job => job.Id == InitialJobDbId);
                }

                // Scope follows the selection: a chosen job gives OneJob, and no job gives Stop.
                PaymentForType = Job == null ? PaymentForType.Stop : PaymentForType.OneJob;
            }
            // Resetting the type to Unknown hides the amount, check, memo and auth fields until
            // the user picks a type.
            PaymentType = PaymentType.Unknown;
            TopBlockPropertiesChanged();
        }

        private void BuildJobsList()
        {
            Jobs = new List<Job>();
            foreach (JobPaymentInfo paymentInfo in PaymentProcessor.JobPaymentInfoList)
            {
                Jobs.Add(paymentInfo.Job);
            }
        }

        public Payment Payment { get; private set; }

        /// <summary>
        /// Copies the form fields into a new Payment. An ad hoc payment uses AdHocPayment and
        /// carries the selected customer. Called by ValidatePayment, so each validation replaces
        /// the previous Payment.
        /// </summary>
        protected void CreatePayment()
        {
            if (IsAdHocPayment)
            {
                Payment = new AdHocPayment();
                (Payment as AdHocPayment).Customer = _customer;
            }
            else
            {
                Payment = new Payment();
            }
            Payment.Amount = PaymentAmount;
            Payment.PaymentType = PaymentType;
            Payment.CheckNumber = CheckNumber;
            Payment.MemoNumber = CreditMemoNumber;
            Payment.AuthNumber = AuthNumber;
        }

        /// <summary>
        /// The job reference stored with the payment: the job's display id in OneJob scope, the
        /// typed ad hoc job name in AdHoc scope, and null for a whole-stop payment.
        /// </summary>
        protected string JobNameForPayment
        {
            get
            {
                if (PaymentForType == PaymentForType.OneJob)
                    return Job.DispId;

                if (PaymentForType == PaymentForType.AdHoc)
                    return AdHocJobName;

                return null;
            }
        }

        /// <summary>
        /// Rebuilds Payment from the current fields before validating, so later calls to
        /// PaymentExceedsDue or SavePayment see exactly what was validated.
        /// </summary>
        public PaymentValidationResult ValidatePayment()
        {
            CreatePayment();
            return AddUtil.ValidatePayment(Payment, PaymentForType, JobNameForPayment);
        }

        /// <summary>
        /// Opens the customer entry page. When the user accepts, that page calls SetCustomer with
        /// the new customer.
        /// </summary>
        internal async void AddCustomer()
        {
            AddCustomerViewModel addCustomerViewModel = Container.BuildUp(new AddCustomerViewModel { OnAccept = SetCustomer });
            AddCustomerPage acp = Container.Resolve<AddCustomerPage>(new ParameterOverride("viewModel", addCustomerViewModel));
            await Navigation.PushAsync(acp);
        }

        /// <summary>
        /// Besides storing the customer, this selects the first stop on the serviced trip with the
        /// same customer number, or clears the selection when none matches. That selection drives
        /// ReviewItemsButtonVisible.
        /// </summary>
        public void SetCustomer(Customer customer)
        {
            _customer = customer;
            var route = Container.Resolve<IRoute>();
            route.SelectedStop = route.ServicedTrip.Stops.FirstOrDefault(st => st.CustomerNumber == _customer.Number);

            OnPropertyChanged("CustomerNameText");
            OnPropertyChanged("CustomerNumberText");
            OnPropertyChanged("ReviewItemsButtonVisible");
            OnPropertyChanged("DoneButtonEnabled");
        }

        /// <summary>
        /// Checked in order: an amount must be entered, an auth number is needed when the type
        /// requires one, an ad hoc scope needs a job name, check and credit memo types need their
        /// numbers, and an ad hoc payment needs a customer.
        /// </summary>
        public bool DoneButtonEnabled
        {
            get
            {
                if (string.IsNullOrEmpty(PaymentAmountStr))
                    return false;

                if (AuthorizationRequired(PaymentType) && string.IsNullOrEmpty(AuthNumber))
                    return false;

                if (PaymentForType == PaymentForType.AdHoc && string.IsNullOrEmpty(AdHocJobName))
                    return false;

                if (PaymentType == PaymentType.Check && string.IsNullOrEmpty(CheckNumber))
                    return false;

                if (PaymentType == PaymentType.CreditMemo && string.IsNullOrEmpty(CreditMemoNumber))
                    return false;

                if (IsAdHocPayment && Customer == null)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Works on the Payment built by ValidatePayment. An ad hoc payment gets its orders,
        /// amounts and a local timestamp but is not added through AddPayment. A stop payment is
        /// added, and any entered auth number is written back to the stop invoice.
        /// </summary>
        public void SavePayment()
        {
            if (Payment is AdHocPayment)
            {
                AddUtil.SetOrdersAndAmounts(Payment, PaymentForType, JobNameForPayment);
                Payment.PaymentDateTime = DateTime.Now;
            }
            else
            {
                AddUtil.AddPayment(Payment, PaymentForType, JobNameForPayment);
                if (!string.IsNullOrEmpty(AuthNumber))
                {
                    PaymentsViewModel.PaymentProcessor.Stop.StopInvoice.CreditAuthNumber = AuthNumber;
                }
            }
        }

        /// <summary>
        /// Reads the Payment built by ValidatePayment. An ad hoc payment never exceeds a due
        /// amount. In Stop scope the amount is compared with the stop total for the payment type,
        /// and in OneJob scope with the job's due looked up by display id. For example, a due of 50
        /// and an amount of 60 returns true.
        /// </summary>
        public bool PaymentExceedsDue
        {
            get
            {
                if (PaymentForType != PaymentForType.AdHoc)
                {
                    decimal due;
                    if (PaymentForType == PaymentForType.Stop)
                    {
                        PaymentType pType = Payment.PaymentType;
                        due = AddUtil.GetPaymentTypeTotals(pType);
                    }
                    else
                    {
                        string jobName = JobNameForPayment;
                        due = PaymentProcessor.JobPaymentInfoList.GetDueForJob(jobName);
                    }
                    if (Payment.Amount > due)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
