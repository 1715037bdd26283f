/*
 * Base row model for swipe lists, adding routing status, draft flags and configurable rows on top
 * of SwipeListTierBase. Status text and box colours come from a RoutingStatusColorManager for the
 * current Status, and a property refresh also raises Status and CanChangeStatus. Subclasses
 * override the draft flags, and the combined flag changes the background key only in delivery
 * mode. Sorting compares MainText and uses the base comparison to break ties.
 */
using System;
using Ralbebex.Mobile.Ui.Converters;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Scripts;
using Ralbebex.Mobile.UiControls.SwipeElements;
using GARVEVEX.Foundation.Core.UnityExt;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Models
{
    public class SwipeTierModelBase : SwipeListTierBase
    {
        public delegate string StatusTextConverterDelegate(RoutingStatus currentStatus);

        public IFormatService Formatter { get; private set; }

        public StatusTextConverterDelegate StatusTextConverter { get; set; }

        private RoutingStatusColorManager RoutingStatusColorManager { get; set; }

        public SwipeTierModelBase()
        {
            // Resolved once per instance and exposed for subclasses' formatting.
            Formatter = Resolver.Resolve<IFormatService>();
            RoutingStatusColorManager = new RoutingStatusColorManager();
        }

        public virtual bool CanChangeStatus
        {
            get { return true; }
        }

        public virtual RoutingStatus Status { get; set; }

        public override Color StatusTextColor
        {
            get { return RoutingStatusColorManager.GetTextColor(Status); }
        }

        public override Color StatusBoxColor
        {
            get { return RoutingStatusColorManager.GetBoxColor(Status); }
        }

        public override void OnPropertiesChanged()
        {
            // Status and CanChangeStatus are raised before the base refresh.
            OnPropertyChanged("Status");
            OnPropertyChanged("CanChangeStatus");
            base.OnPropertiesChanged();
        }

        /// <summary>
        /// Gets a list of configurable rows.
        /// </summary>
        public virtual ConfigurableRowValueList ConfigurableRows { get; set; }

        /// <summary>
        /// Gets a value indicating whether there are any configurable rows to display.
        /// </summary>
        public bool HasConfigurableRows
        {
            // Requires ConfigurableRows to be set, since Count is read without a null check;
            // StopTierModel builds it lazily.
            get { return ConfigurableRows.Count > 0; }
        }

        public virtual Adjustments Adjustments { get; set; }
        public virtual bool HasAdjustments { get; set; }

        public virtual bool HasDraftFD => false;

        public virtual bool HasDraftOptionalForms => false;

        /// <summary>
        /// Draft flags count only in delivery mode.
        /// </summary>
        public bool HasAnyDrafts => Config.IsDeliveryMode && (HasDraftFD || HasDraftOptionalForms);

        protected override string BackgroundColorKey => HasAnyDrafts ? "HasDraftFormBackgroundColor" : base.BackgroundColorKey;

        #region IComparable

        /// <summary>
        /// A null argument or one that is not a SwipeTierModelBase returns -1. Equal MainText falls
        /// back to base.CompareTo.
        /// </summary>
        public override int CompareTo(object obj)
        {
            int compare = -1;
            SwipeTierModelBase model = (obj as SwipeTierModelBase);
            if (model != null)
            {
                compare = String.Compare(MainText, model.MainText);
                if (compare == 0)
                {
                    compare = base.CompareTo(obj);
                }
            }
            return compare;
        }

        #endregion
    }
}
