/*
 * Defines a selectable list row that supplies an icon and a label and tracks whether it is
 * selected. When the selection changes, the row updates its checkbox image and enabled flag and
 * raises change events, so bound row views refresh. DummySelectListItem returns null for both, and
 * SelectListPageBase uses it only to build the row template.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Ralbebex.Mobile.Ui.Views
{
    public abstract class SelectListItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Changes only through the IsSelected setter, which keeps CheckboxImageEnabled and
        /// CheckboxImage in step with it.
        /// </summary>
        private bool isSelected = false;
        public abstract String Icon { get; }
        public abstract String Label { get; }

        public bool CheckboxImageEnabled { get; private set; } = false;
        public String CheckboxImage { get; private set; } = "icon_checkbox_unchecked.png";
        public event PropertyChangedEventHandler PropertyChanged;
        
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                // Assigning the current value raises no events, so selecting an already selected
                // row does nothing.
                if (value != isSelected)
                {
                    // The chained assignment makes the checkbox enabled exactly when the row is
                    // selected.
                    CheckboxImageEnabled = isSelected = value;
                    
                    CheckboxImage = value ? "icon_checkbox.png" : "icon_checkbox_unchecked.png";
                    
                    // CheckboxImageEnabled changes here too, so it raises its own event for
                    // bound views.
                    OnPropertyChanged("IsSelected");
                    OnPropertyChanged("CheckboxImage");
                    OnPropertyChanged("CheckboxImageEnabled");
                }
            }
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the handler first means a subscriber that detaches after the null check
            // cannot make the call hit null.
            var changed = PropertyChanged;
            if (changed != null)
            {
                changed(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class DummySelectListItem : SelectListItem
    {
        public override String Label
        {
            get { return null; }
        }
        public override String Icon
        {
            get { return null; }
        }
    }
}
