/*
 * Wraps one enum-valued demo configuration option as a list row and keeps a separate staged value
 * in EnumOption. The constructor seeds that value from the option. ShowPopupDialog lets the user
 * replace it with any value of the option's type. Update copies it back to the option only while
 * the row is selected, so a choice in the dialog has no effect on the option until Update runs.
 */
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.Interfaces;
using Unity;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Ui.ViewModels;
using GARVEVEX.Foundation.Ui.Dialogs;

namespace Ralbebex.Mobile.Ui.Views
{
    public class DemoConfigEnumListItem : DemoConfigListItem
    {
        public DemoConfigOption Option { get; set; }

        private object _enumOption;

        public object EnumOption
        {
            get => _enumOption;
            set
            {
                _enumOption = value;
                OnPropertyChanged(nameof(EnumOption));
            }
        }

        public DemoConfigEnumListItem(IUnityContainer container, DemoConfigOption option) : base()
        {
            Option = option;
            // Starting from the option's current value means Label and the dialog open on the
            // existing setting.
            EnumOption = Option.PropValue;
            IsSelected = true;
        }

        public override string Label => Option.Label + " [" + EnumOption.ToString() + "]";

        public override void Update()
        {
            if (IsSelected)
            {
                // This is the only write-back to the option, and it is skipped when IsSelected is
                // false.
                Option.PropValue = EnumOption;
            }
        }

        public void ShowPopupDialog()
        {
            var dialog = new PopupListDialog()
            {
                Title = Option.Label,
            };

            // Option.PropType must be an enum type, because Enum.GetValues throws for any other
            // type; each pick replaces EnumOption and raises its change notification.
            dialog.AddEnumOptions((System.Collections.IEnumerable)System.Enum.GetValues(Option.PropType), delegate (object obj)
            {
                EnumOption = obj;
            });
            dialog.Show();
        }
    }
}
