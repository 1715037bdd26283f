/*
 * Lists developer options, with each item rendered as either a switch row or a button row. The
 * page content is rebuilt on every appearance from a ListView whose items are bound to the view
 * model's DeveloperList. The template selector chooses a row type per item: SettingOptionModel
 * items become SwitchView cells bound to their name, value and key, and every other item becomes a
 * ButtonView cell bound to Text and Command.
 */
using Ralbebex.Mobile.Ui.Core.Views;
using Ralbebex.Mobile.Ui.ViewModels;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views
{
    public class DeveloperPage : MlxViewBase
    {
        public DeveloperPageViewModel ViewModel => (DeveloperPageViewModel)XViewModel;

        public DeveloperPage(DeveloperPageViewModel viewModel) : base(viewModel)
        { }

        /// <summary>
        /// This runs from OnAppearing rather than the constructor, so each appearance replaces
        /// Content with a new list built from the current binding.
        /// </summary>
        void BuildPage()
        {
            Title = Localization.GetString("Setting_DeveloperOptions");

            ListView listView = CreateOptions();

            StackLayout content = new StackLayout()
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = { listView }
            };

            Content = content;
        }

        private ListView CreateOptions()
        {
            var list = new ListView();
            list.ItemTemplate = new DeveloperListTemplateSelector();
            // With selection turned off, tapping a row does not select it, and rows act only
            // through their switch or button.
            list.SelectionMode = ListViewSelectionMode.None;
            // nameof yields only the path "DeveloperList", which is resolved against the list's
            // binding context.
            list.SetBinding(ItemsView<Cell>.ItemsSourceProperty, nameof(ViewModel.DeveloperList));
            return list;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            BuildPage();
        }
    }


    public class DeveloperListTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Each selector creates both templates once and reuses them for every item.
        /// </summary>
        private DataTemplate switchTemplate = new DataTemplate(typeof(SwitchView));
        private DataTemplate buttonTemplate = new DataTemplate(typeof(ButtonView));

        protected override DataTemplate OnSelectTemplate(
            object item,
            BindableObject container)
        {
            // Only SettingOptionModel items get a switch row; any other item, including null,
            // falls back to the button template.
            var settingOptionModel = item as Models.SettingOptionModel;
            if (settingOptionModel == null)
            {
                return buttonTemplate;
            }

            return switchTemplate;
        }
    }

    public class SwitchView : UiElements.SwitchCellExtended
    {
        public SwitchView()
        {
            this.SetBinding(TextProperty, nameof(Models.SettingOptionModel.OptionName));
            this.SetBinding(OnProperty, nameof(Models.SettingOptionModel.OptionValue));
            this.SetBinding(KeyProperty, nameof(Models.SettingOptionModel.OptionKey));
        }
    }

    public class ButtonView : ViewCell
    {
        public ButtonView()
        {
            Button button = new Button();
            // These string paths bind to Text and Command on the row's item, so items outside
            // SettingOptionModel need those properties.
            button.SetBinding(Button.TextProperty, "Text");
            button.SetBinding(Button.CommandProperty, "Command");

            View = button;
        }
    }
}
