using Ralbebex.Mobile.UiControls.Enums;
using System.Globalization;
using System.Threading;

namespace Ralbebex.Mobile.Ui.Models
{
    /// <summary>
    /// Model containing Route to display to user
    /// </summary>
    public class RouteTierModel : SwipeTierModelBase
    {
        /// <summary>
        /// Private member of RouteName property
        /// </summary>
        private string _routeName;
        /// <summary>
        /// Private member of CenterName property
        /// </summary>
        private string _centerName;
        /// <summary>
        /// Default Route Constructor
        /// </summary>
        /// <param name="routeName">Name of Route</param>
        /// <param name="centerName">Name of the Center of the Route</param>
        public RouteTierModel(string routeName, string centerName)
        {
            // The fixed height of 70 is set before the name setters, which raise change
            // notifications for MainText and InfoText1.
            RowHeight = 70;
            RouteName = routeName;
            CenterName = centerName;
        }

        /// <summary>
        /// No End Job Swipe
        /// </summary>
        public override bool DisableLeftToRightSwipeGesture
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Get the Swipe Cell type for Routes uses Context Menu for Task Status.
        /// </summary>
        public override SwipeListCellLayoutType CellLayoutType => SwipeListCellLayoutType.ROUTETIERMODEL;
        /// <summary>
        /// Get the CheckBox image for Unchecked status
        /// </summary>
        public override string UncheckedImageName => "Revisit.png";
        /// <summary>
        /// Get the CheckBox image for checked status
        /// </summary>
        public override string CheckedImageName => "ic_action_accept.png";
        /// <summary>
        /// Route Tier Name
        /// </summary>
        public string RouteName
        {
            get
            {
                return _routeName;
            }

            set
            {
                _routeName = value;
                // The change is raised for MainText, the bound property that reads RouteName, and
                // not for RouteName itself.
                OnPropertyChanged("MainText");
            }
        }
        /// <summary>
        /// Get Main Header Text for Route: Route Name
        /// </summary>
        public override string MainText => RouteName;
        /// <summary>
        /// Center name as information in first row
        /// </summary>
        public string CenterName
        {
            get
            {
                return _centerName;
            }

            set
            {
                _centerName = value;
                // InfoText1 is derived from CenterName, so its binding is told to refresh on every
                // assignment.
                OnPropertyChanged("InfoText1");
            }
        }

        /// <summary>
        /// Get Column 1 Title for Route: Text = Transfer Route
        /// </summary>
        public override string InfoText1
        {
            get
            {
                // A null or empty centre name gives an empty column, not a formatted
                // transfer-route line with a blank name.
                return !string.IsNullOrEmpty(CenterName) ? Localization.Format("RouteManualEntry_TransferRouteInfo",
                        CenterName) : string.Empty;
            }
        }

        /// <summary>
        /// Route not found message, empty when none
        /// </summary>
        public override string InfoText2 => RouteNotFoundStatusMsg ?? "";

        /// <summary>
        /// Backing store for RouteNotFoundStatusMsg
        /// </summary>
        string _routeNotFoundStatusMsg;

        /// <summary>
        /// Route not found message
        /// </summary>
        public string RouteNotFoundStatusMsg
        {
            get
            {
                return _routeNotFoundStatusMsg;
            }
            set
            {
                _routeNotFoundStatusMsg = value;
                // InfoText2 reads this message, so a change notification is raised for it here,
                // and a null message shows as an empty string.
                OnPropertyChanged("InfoText2");
            }
        }
        /// <summary>
        /// Route's ID, generated from a running counter
        /// </summary>
        public string RouteId { get; } = Interlocked
            .Increment(ref idCounter)
            .ToString(CultureInfo.CurrentCulture);

        /// <summary>
        /// Route ID is used as TierID
        /// </summary>
        public override string TierId => RouteId;

        /// <summary>
        /// counter for IDs
        /// </summary>
        private static int idCounter;

    }
}
