/*
 * Supplies the shared display model for one swipe-list row: text, measures, times, selection
 * state, colours and swipe buttons. Identity and ordering come from MainText, which TierId returns
 * and TierModelBase.CompareTo compares. Derived rows override the virtual properties they need,
 * and a caller-supplied delegate builds the swipe buttons on demand. Several auto properties raise
 * no change events, so OnPropertiesChanged refreshes bindings after they change.
 */
using Xamarin.Forms;
using System;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.ViewModels;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.UiControls.Enums;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.UiControls.SwipeElements
{
    public class SwipeListTierBase : TierModelBase
    {
        /// <summary>
        /// Shared by all instances: each new instance's field initializer increments it and takes
        /// the result. The first row created is numbered 1, the second 2, and so on, and the number
        /// appears only in ToString.
        /// </summary>
        private static int tierModelCount = 0;
        public int TierModelNumber = ++tierModelCount;
        public IFieldEncryptionService Decrypter { get; } = GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve<IFieldEncryptionService>();

        #region ICardListTierModel implementation

        public virtual FontAttributes MainTextFontAttr { get; } = FontAttributes.Bold;
        public virtual Color StatusTextColor { get; } = Color.Black;
        public virtual Color StatusBoxColor { get; } = Color.Black;

        public SwipeListTierBase()
        {
        }
        #endregion

        public delegate ActionButtonCollection SwipeButtonListBuilderDelegate(SwipeListTierBase tmb);

        public virtual SwipeListCellLayoutType CellLayoutType
        {
            get
            {
                return SwipeListCellLayoutType.COMMON;
            }
        }

        /// <summary>
        /// Rows with equal MainText compare as equal; under String.Compare a null MainText sorts
        /// before any non-null text.
        /// </summary>
        public override string TierId
        {
            get { return MainText; }
        }

        public virtual string UncheckedImageName => null;
        public virtual string CheckedImageName => "icon_checkbox_unchecked_disabled.png";

        /// <summary>
        /// Derived from IsSelected, which is why the IsSelected setter also raises a change for
        /// this name.
        /// </summary>
        public string IconImage { get { return IsSelected ? CheckedImageName : UncheckedImageName; } }

        public virtual string IconText { get; set; }

        /// <summary>
        /// main/descriptive text of a list item
        /// </summary>
        public virtual string MainText { get; set; }

        public virtual bool MainTextItalic { get; set; }

        /// <summary>
        /// location address
        /// </summary>
        public virtual string InfoText1 { get; set; }

        /// <summary>
        /// Location address 2
        /// </summary>
        public virtual string InfoText2 { get; set; }

        // by default, no optional text are assigned

        public virtual string OptionalText1 { get; set; }

        public virtual string OptionalText2 { get; set; }

        public virtual string TripStarted { get; set; }

        public virtual string Measure1 { get; set; }
        public virtual string Measure1Label { get; set; }
        public virtual string Measure2 { get; set; }
        public virtual string Measure2Label { get; set; }

        /// <summary>
        /// Arrive time color code
        /// </summary>
        public virtual Color ArriveTimeStatusTextColor { get; set; }
        public virtual string ArriveTime { get; set; }
        public virtual string DepartTime { get; set; }

        public virtual string Purpose { get; set; }

        /// <summary>
        /// Notifies only on a real change. It also notifies IsNotSelected and IconImage, since both
        /// are computed from this value.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                    OnPropertyChanged("IsNotSelected");
                    OnPropertyChanged("IconImage");
                }
            }
        }

        public virtual bool IsSelectionDisabled { get; set; }

        public bool IsNotSelected
        {
            get { return !IsSelected; }
        }

        public virtual bool IsSwipeUndoVisible { get; set; }

        public virtual bool IsSwipeGestureDisabled { get; set; }

        public virtual bool DisableLeftToRightSwipeGesture { get; set; }

        public virtual int RowHeight { get; set; }

        protected virtual string BackgroundColorKey => "CellBackgroundColor";

        /// <summary>
        /// A highlighted row uses the "TierDependencyColor" resource, and any other row uses the
        /// key from BackgroundColorKey, which subclasses can override. The colour is read from app
        /// resources on every get, so a new theme shows only after a change notification.
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                return XPropertyChangedBase.App.GetResourceColor(IsHighlighted ? "TierDependencyColor" : BackgroundColorKey);
            }
        }

        protected virtual bool IsHighlighted => false;

        public virtual bool StopVoided { get; set; }

        public virtual string StatusText { get; set; }

        private bool _isSelected;

        public virtual string AssetStateImage { get; set; }

        /// <summary>
        /// Raises a change for BackgroundColor so bindings re-read the resource colour under the
        /// new theme.
        /// </summary>
        [SubscribesTo("AppThemeChanged")]
        public void OnThemeChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(BackgroundColor));
        }



        public virtual bool Match(string matchStr)
        {
            return matchStr == MainText;
        }

        /// <summary>
        /// Only MainText is upper-cased, so the caller must pass search text already in upper case.
        /// With MainText "Main St", "MAIN" matches but "main" does not.
        /// </summary>
        public virtual bool MatchesFindCriteria(string findTextUpperCase)
        {
            return MainText.ToUpper().Contains(findTextUpperCase);
        }

        /// <summary>
        /// StatusText and TripStarted are auto properties that raise nothing when set, so callers
        /// invoke this afterwards; the selection-related names are refreshed as well.
        /// </summary>
        public virtual void OnPropertiesChanged()
        {
            OnPropertyChanged("StatusText");
            OnPropertyChanged("TripStarted");
            OnPropertyChanged("IsSelected");
            OnPropertyChanged("IsNotSelected");
            OnPropertyChanged("IconImage");
        }

        /// <summary>
        /// The delegate runs on every read, so each get returns a new collection; the result is
        /// null when no builder is assigned.
        /// </summary>
        public virtual ActionButtonCollection SwipeButtonCollection
        {
            get { return SwipeButtonListBuilder?.Invoke(this); }
        }

        public SwipeButtonListBuilderDelegate SwipeButtonListBuilder { get; set; }

        private int _fadeColorChangeTimeMs;

        /// <summary>
        /// Raises a change on every assignment, even when the value is unchanged.
        /// </summary>
        public int FadeColorChangeTimeMs
        {
            get { return _fadeColorChangeTimeMs; }
            set {
                _fadeColorChangeTimeMs = value;
                OnPropertyChanged("FadeColorChangeTimeMs");
            }
        }

        #region Debug
        public override string ToString()
        {
            return MainText + "  Status: " + StatusText + " Num: " + this.TierModelNumber.ToString()+ " checked: "  + this.IsSelected.ToString();
        }

        #endregion

    }
}
