/*
 * Shows the payments taken at the selected stop, grouped by job, with total and due amounts.
 * LoadData creates the PaymentProcessor if needed, fills the list and raises change notifications.
 * Flags such as DoneIsVisible, IsCreditPaymentAllowed and AuthRequired are computed from the
 * processor and configuration each time they are read. OnDone can broadcast a payment status
 * message before opening the stop summary.
 */
using System.Collections.ObjectModel;
using System.Linq;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Dialogs;
using Unity;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.MessageBuilders;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Enums.Payments;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Payments.Processor;
using Ralbebex.Mobile.Ui.Interfaces;
using Xamarin.Forms;
using Ralbebex.Mobile.Routing.Enums;
using Ralbebex.Mobile.Ui.Views.Xaml;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Ui.ViewModels.Payments
{
    /// <summary>
    /// List of all payments taken at this stop
    /// Works for either a Payments stop or a Routing stop with Delivery/Pickup/etc jobs
    /// </summary>
    public class PaymentsViewModel : PaymentsViewModelBase
    {
        /// <summary>
        /// PaymentListItems
        /// For display
        /// </summary>
        public ObservableCollection<PaymentListItem> PaymentListItems { get; set; }

        /// <summary>
        /// Ctor
        /// </summary>
        public PaymentsViewModel()
        {
            // Initialize list
            PaymentListItems = new ObservableCollection<PaymentListItem>();
        }

        /// <summary>
        /// This is null until LoadData runs, and the members that read it need it to be set.
        /// ProductPaymentDetailViewModel also uses this instance.
        /// </summary>
        public PaymentProcessor PaymentProcessor { get; set; }

        private string _numberDelimiter;
        private string _multiOrderMarker;

        public string JobNotOnStopText { get { return Localization.GetString("PaymentList_JobNotOnStop"); } }

        /// <summary>
        /// Authorization is required only while the stop invoice has no credit auth number and some
        /// job payment info still needs credit authorization.
        /// </summary>
        public bool AuthRequired => string.IsNullOrEmpty(PaymentProcessor.Stop.StopInvoice.CreditAuthNumber) && PaymentProcessor.JobPaymentInfoList.CreditAuthRequired();

        /// <summary>
        /// Adding a payment is possible if any non-credit tender is allowed in configuration, or if
        /// the processor reports non-credit payments as authorized.
        /// </summary>
        public bool AddPaymentEnabled => Config.PaymentCashAllowed || Config.PaymentCreditMemoAllowed || Config.PaymentCheckAllowed || PaymentProcessor.NonCreditAuthorized;

        /// <summary>
        /// Should the Done button be visible
        /// Credit Job means there is a station in the job that requires a credit payment, which we haven't taken yet 
        /// Done is visible all of the stops dues are 0, and it's a terminal stop -- it could be that the stop is paid
        /// by the client so we don't take any payments
        /// </summary>
        public bool DoneIsVisible => JobPaymentContainsCreditType || Currency.ToDecimal(DueAmount) <= 0;

        /// <summary>
        /// Can we take a credit payment for this stop
        /// Entire stop is credit (allowed only if config prefers it)
        /// or one job is credit
        /// </summary>
        public bool IsCreditPaymentAllowed => Config.PaymentCreditAllowed || JobPaymentContainsCreditType;

        /// <summary>
        /// Once credit is authorized this is always true. Otherwise it is true only when credit is
        /// allowed in configuration and no job has authorized payments, or there is no job list.
        /// </summary>
        public bool JobPaymentContainsCreditType
        {
            get
            {
                if (!PaymentProcessor.CreditAuthorized)
                    return (PaymentProcessor.JobPaymentInfoList == null || PaymentProcessor.JobPaymentInfoList.All(j => !j.AuthorizedPayments.HasData)) && Config.PaymentCreditAllowed;
                return true;
            }
        }

        public string TransactionHeader => Localization.GetString("Payments_TransactionHeader");

        public string TotalHeader => Localization.GetString("Payments_TotalHeader");

        /// <summary>
        /// The stop's status is set to DEPART only while the complete-stop request is built, then
        /// restored after the broadcast, so the stop itself keeps its real status.
        /// </summary>
        private void TriggerPaymentIntent()
        {
            if (!Config.BroadcastCompleteMessageEnabled)
                return;
            var stop = Route.SelectedStop;
            if (stop != null)
            {
                var builder = new StopRequestBuilder(Container);

                var savedStatus = stop.Status;
                stop.Status = RoutingStatus.DEPART;
                var request = builder.BuildCompleteStopRequest(stop, new MessageConfig(Commands.BROADCASTSTATUSUPDATE));

                Container.Resolve<IStatusMessageBroadcastService>().BroadcastStopStatusMessage(stop, request, MessageBroadcastType.BroadcastType.Payment);
                stop.Status = savedStatus;
            }
        }

        /// <summary>
        /// The broadcast comes before the summary is launched. It does nothing when broadcasting is
        /// disabled or no stop is selected.
        /// </summary>
        internal void OnDone()
        {
            TriggerPaymentIntent();

            StopSummaryView.Launch(true);
        }

        public string DueHeader => Localization.GetString("Payments_DueHeader");

        /// <summary>
        /// Every call clears and rebuilds the list. Each job adds one header row of type Delivery,
        /// followed by one indented row for each payment of that job.
        /// </summary>
        public void LoadData()
        {
            if (PaymentProcessor == null)
            {
                PaymentProcessor = PaymentProcessor.Create(Container);
            }
            var viewData = PaymentProcessor.FillJobsList();

            TotalAmount = viewData.PaymentTotal;
            DueAmount = viewData.PaymentDue;

            PaymentListItems.Clear();

            foreach (JobPaymentViewData job in viewData.JobPaymentViewDataList)
            {
                // A null JobDbId marks a job that is not on this stop. Its row shows the localized
                // "not on stop" text as the total and blank padding as the due amount.
                var jobOnStop = job.JobDbId != null;

                PaymentListItems.Add(new PaymentListItem
                {
                    PaymentType = PaymentType.Delivery, Label = job.JobDisplayName, Total = jobOnStop ? job.PaymentTotal : JobNotOnStopText, Due = jobOnStop ? job.PaymentDue : "   ",
                    JobDbId = job.JobDbId
                });
                foreach (JobPaymentTypeViewData pay in job.PaymentTypeDisplayDataList)
                {
                    PaymentListItems.Add(
                        new PaymentListItem
                        {
                            PaymentType = pay.PaymentType, Label = BuildPaymentLabel(pay), Total = pay.Amount,
                            Due = "   ",
                            JobDbId = job.JobDbId, PaymentDbId = pay.PaymentId
                        });
                }
            }

            // Notifications are raised only after the amounts and the whole list are updated, so
            // bindings read a consistent state.
            PropertiesChanged();
        }

        public void PropertiesChanged()
        {
            OnPropertyChanged(nameof(PaymentListItems));
            TopBlockPropertiesChanged();
        }

        /// <summary>
        /// The localized delimiter is looked up on first use and cached for the life of the view
        /// model.
        /// </summary>
        protected string NumberDelimiter
        {
            get
            {
                if (_numberDelimiter == null)
                {
                    _numberDelimiter = Localization.GetString("Payments_PaymentNumberDelimiter");
                }

                return _numberDelimiter;
            }
        }

        protected string MultiOrderMarker
        {
            get
            {
                if (_multiOrderMarker == null)
                {
                    _multiOrderMarker = Localization.GetString("Payments_PaymentMultiOrderMarker");
                }

                return _multiOrderMarker;
            }
        }


        /// <summary>
        /// For example, a multi-order check with detail "1234" becomes three spaces, the
        /// multi-order marker, the localized "Check" name, the delimiter and "1234". Only Check and
        /// Charge rows get a delimiter and detail.
        /// </summary>
        protected string BuildPaymentLabel(JobPaymentTypeViewData payData)
        {

            var label = new System.Text.StringBuilder("   " );
            if (payData.IsMultiOrder)
            {
                label.Append(MultiOrderMarker);
            }
            label.Append(Localization.GetEnumString(payData.PaymentType));
            if (payData.PaymentType == PaymentType.Check || payData.PaymentType == PaymentType.Charge)
            {
                label.Append(NumberDelimiter);
                label.Append(payData.Detail);
            }

            return label.ToString();
        }

        public void Delete(PaymentListItem listItem)
        {
            // Only the processor's record is deleted here. The displayed list changes only after
            // LoadData is called again.
            PaymentProcessor.DeletePayment(listItem.PaymentDbId);
        }
    }

    /// <summary>
    /// Header rows for jobs have a null PaymentDbId, and payment rows carry both ids.
    /// </summary>
    public class PaymentListItem
    {
        public PaymentType PaymentType { get; set; }

        public string Label { get; set; }

        public string Total { get; set; }

        public string Due { get; set; }

        public string JobDbId { get; set; }

        public string PaymentDbId { get; set; }
    }
}
