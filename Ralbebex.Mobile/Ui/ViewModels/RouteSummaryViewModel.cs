/*
 * Supplies the title and route label shown on a route summary page. RouteLabel formats the
 * "RouteDetail_Route" text with the current route's name, which is resolved from the container
 * each time it is read. The constructor calls LoadADRData only when Config.ADR is set, and
 * ADRIsVisible is a bindable flag that raises change notifications.
 */
using Ralbebex.Mobile.Ui.Core;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Messages;
using Unity;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Enums;
using Ralbebex.Mobile.Communication.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Ui.Views;
using Xamarin.Forms;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Persistence.FieldData;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Ui.Services;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Persistence.Routing;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class RouteSummaryViewModel : MlxViewModel
    {
        #region Constants
        #endregion

        #region Fields

        /// <summary>
        /// Backing field for ADRIsVisible, written only through SetPropertyAndNotifyChanged.
        /// </summary>
        private bool _ADRIsVisible;

        #endregion

        #region Events and Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RouteSummaryViewModel"/> class.
        /// </summary>
        public RouteSummaryViewModel()
        {
            if (Config.ADR)
            {
                LoadADRData();
            }
        }

        #endregion

        #region Properties and Indexers

        #region Public
        public string Title => Localization.GetString("PageTitle_RouteSummary");

        /// <summary>
        /// Recomputed on every read, so it reflects whichever route is resolved at that moment.
        /// </summary>
        public string RouteLabel => Localization.Format("RouteDetail_Route", GetRouteName());

        public bool ADRIsVisible
        {
            get
            {
                return _ADRIsVisible;
            }
            set
            {
                SetPropertyAndNotifyChanged(ref _ADRIsVisible, value);
            }
        }

        #endregion

        #endregion

        #region Protected/Private

        private string GetRouteName()
        {
            IRoute currentRoute = Resolver.Resolve<IRoute>();
            // Falls back to RouteId when Name is null or empty. For example, Name "" and RouteId
            // "R12" give "R12". If no route resolves, null is passed to Format.
            return string.IsNullOrEmpty(currentRoute?.Name) ? currentRoute?.RouteId : currentRoute?.Name;
        }
        private void LoadADRData()
        {

        }

        #endregion

        #region Commands

        #endregion

        #region Delegates and Event Handlers

        #endregion
    }
}
