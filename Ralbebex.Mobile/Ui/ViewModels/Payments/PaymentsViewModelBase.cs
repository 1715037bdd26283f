/*
 * Holds the amounts, injected route and stop-timer display shared by the payment view models.
 * Subclasses set TotalAmount and DueAmount and then call TopBlockPropertiesChanged, because these
 * setters raise no notifications themselves.
 */
using GARVEVEX.Foundation.Core.Models;
using Unity;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Model.Interfaces;

using Ralbebex.Mobile.Core.Interfaces;

namespace Ralbebex.Mobile.Ui.ViewModels.Payments
{
    /// <summary>
    /// Common functionality from PaymentSummary &amp; PaymentCharge
    /// </summary>
    public class PaymentsViewModelBase: MlxViewModel
    {
        public virtual string TotalAmount { get; set; }
        public virtual string DueAmount { get; set; }
        public virtual bool TopBlockEnabled => true;
        public virtual bool TopBlockVisible => true;

        /// <summary>
        /// Unity sets this through property injection when the view model is built up by the
        /// container.
        /// </summary>
        [Dependency]
        public IRoute Route { get; set; }

        public override bool ShowTimerForPage
        {
            get { return Config.DisplayTimeAtStop; }
        }

        public override string CurrentTimeForPage
        {
            get
            {
                // A null route or no selected stop still passes null to the time helper.
                return TimeSpentAtStopUtil.GetTimeForFD(Route?.SelectedStop, true);
            }
        }

        /// <summary>
        /// Called by child classes to update the properties
        /// </summary>
        public void TopBlockPropertiesChanged()
        {
            OnPropertyChanged(nameof(TopBlockEnabled));
            OnPropertyChanged(nameof(TotalAmount));
            OnPropertyChanged(nameof(DueAmount));
        }
    }
}
