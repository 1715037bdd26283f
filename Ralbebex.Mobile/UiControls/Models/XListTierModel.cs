/*
 * Bindable models for rows of a tiered list. Each model keeps the resource keys it is given for
 * Text and DetailText and exposes their localized strings. Its opacity follows IsEnabled and its
 * background colour follows IsSelected, and change notifications are raised only when a value
 * actually changes. The collection type drops null items, can skip disabled ones, and can suspend
 * change notifications during bulk updates.
 */
using System;
using System.Threading.Tasks;
using Ralbebex.Mobile.Core.ViewModels;
using Ralbebex.Mobile.Ui.Core.Extensions;
using GARVEVEX.Foundation.Core.Collections;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Xamarin.Forms;

namespace Ralbebex.Mobile.UiControls.Models
{
    public class XListTierModel : XPropertyChangedBase
    {
        /// <summary>
        /// Read from application resources on every access, so a changed resource is picked up the
        /// next time UpdateBackground runs.
        /// </summary>
        public static Color DefaultBackgroundColor => App.GetResourceColor("CellBackgroundColor");
        public static Color HighlightColor => App.GetResourceColor("CellHighlightColor");
        public static double DefaultOpacity { get; } = 1.0;
        public static double DisabledOpacity { get; } = 0.35;

        public string TextResourceId { get; private set; }
        public string DetailTextResourceId { get; private set; }
        public Action Update { get; set; }

        public string Image
        {
            get { return image; }
            set
            {
                if (image != value)
                {
                    image = value;
                    OnPropertyChanged(nameof(Image));
                }
            }
        }
        private string image;


        public string Text
        {
            get { return text; }
            set
            {
                // The raw key is stored even when the localized text is unchanged, so
                // TextResourceId always holds the last assigned value. PropertyChanged fires only
                // when the localized string differs.
                TextResourceId = value;
                value = Localize(value);
                if (text != value)
                {
                    text = value;
                    OnPropertyChanged(nameof(Text));
                }
            }
        }
        private string text;


        public string DetailText
        {
            get { return detailText; }
            set
            {
                DetailTextResourceId = value;
                value = Localize(value);
                if (detailText != value)
                {
                    detailText = value;
                    OnPropertyChanged(nameof(DetailText));
                }
            }
        }
        private string detailText;


        public Color BackgroundColor
        {
            get { return backgroundColor; }
            private set
            {
                if (backgroundColor != value)
                {
                    backgroundColor = value;
                    OnPropertyChanged(nameof(BackgroundColor));
                }
            }
        }
        /// <summary>
        /// The resource colour is read once, when the model is constructed.
        /// </summary>
        private Color backgroundColor = DefaultBackgroundColor;


        public double Opacity
        {
            get { return opacity; }
            private set
            {
                if (opacity != value)
                {
                    opacity = value;
                    OnPropertyChanged(nameof(Opacity));
                }
            }
        }
        private double opacity = DefaultOpacity;


        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    OnPropertyChanged(nameof(IsEnabled));
                    // Opacity is set after the IsEnabled notification: enabled gives 1.0 and
                    // disabled gives 0.35, and each change raises its own notification.
                    Opacity = isEnabled ? DefaultOpacity : DisabledOpacity;
                }
            }
        }
        private bool isEnabled = true;


        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    OnPropertyChanged(nameof(IsSelected));
                    UpdateBackground();
                }
            }
        }
        private bool isSelected;


        public Func<Task> OnItemSelected { get; set; }

        private string Localize(string key)
        {
            return Localization.GetString(key, false);
        }

        /// <summary>
        /// Calling this without a selection change re-reads both resource colours.
        /// </summary>
        public void UpdateBackground()
        {
            BackgroundColor = IsSelected ? HighlightColor : DefaultBackgroundColor;
        }
    }


    public class XListTierModelCollection : CustomObservableCollection<XListTierModel>
    {
        private bool blockNotification;

        /// <summary>
        /// While set, changes are not reported; clearing it reports them as one reset.
        /// </summary>
        public bool BlockNotification
        {
            get { return blockNotification; }
            set
            {
                blockNotification = value;
                // Setting false sends a Reset even if notifications were never blocked; setting
                // true sends nothing.
                if (!value)
                {
                    OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
                }
            }
        }

        /// <summary>
        /// This override is the only point where notifications are held back. Every add, remove or
        /// replace made while blocking is invisible to listeners until BlockNotification is
        /// cleared.
        /// </summary>
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (!blockNotification)
            {
                base.OnCollectionChanged(e);
            }
        }

        /// <summary>
        /// Null models are ignored without any error.
        /// </summary>
        public void Add(XListTierModel model)
        {
            if (model != null)
            {
                base.Add(model);
            }
        }

        public void AddIfEnabled(XListTierModel model)
        {
            // The enabled state is checked only when the model is added; disabling it later does
            // not remove it.
            if (model != null && model.IsEnabled)
            {
                base.Add(model);
            }
        }
    }
}
