/*
 * A button bar that gives each button added through its overloads an automation id and, inside a
 * platform callback, strips the button borders. The caller can pass the id, or it is built from
 * the button text: the part after the first underscore, prefixed with "PageButtonBar_". At
 * construction the bar resolves a layout service to pad its bottom edge. It also has shortcuts for
 * the Done, Find, Action, Details and item-count buttons.
 */
using System;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Ralbebex.Mobile.UiControls.Interfaces;
using Xamarin.Forms;

namespace Ralbebex.Mobile.UiControls.CSharpControls
{
    /// <summary>
    /// A custom tool bar control which can be specialized by associating buttons
    /// </summary>
    public class PageButtonBar : ButtonBar
    {
        /// <summary>
        /// Example: "Common_Find" has its first underscore at 6, so the id is "PageButtonBar_Find".
        /// Text with no underscore gives IndexOf -1, so index is 0 and the whole text is kept.
        /// </summary>
        private static string GenerateId(string text)
        {
            int index = text.IndexOf("_") + 1;
            return "PageButtonBar_" + (index > 0 ? text.Substring(index) : text);
        }

        public PageButtonBar() : base()
        {
            var layout = Resolver.Resolve<ILayoutService>();
            SetDynamicResource(BackgroundColorProperty, Ralbebex.Mobile.Ui.Core.Extensions.ApplicationColorExtensions.ToolbarBackgroundColorName);


            ExtDevice.OnPlatform(() =>
            {
                // The bottom padding is the layout service's bottom spacing plus 12, and it is set
                // only inside the ExtDevice.OnPlatform callback.
                Padding = new Thickness(0, 0, 0, layout.GetBottomSpacing() + 12);
            });
        }

        #region Add Buttons

        /// <summary>
        /// Walks nested StackLayouts recursively, so a button wrapped in a stack still loses its
        /// border; views of other types are left unchanged.
        /// </summary>
        private void RemoveButtonBorder(View view)
        {
            var button = view as Button;
            if (button != null)
            {
                button.BorderWidth = 0;
                return;
            }

            var stack = view as StackLayout;
            if (stack != null)
            {
                foreach (var child in stack.Children)
                {
                    RemoveButtonBorder(child);
                }
            }
        }

        /// <summary>
        /// Hides the base overload that has the same parameters, so text-only calls also get a
        /// generated automation id.
        /// </summary>
        public new View AddButton(string text, string image, Action click, string visiblePath = null, string enabledPath = null, string opacityPath = null, bool first = false)
        {
            return AddButton(GenerateId(text), text, image, click, visiblePath, enabledPath, opacityPath, first);
        }

        public View AddButton(string id, string text, string image, Action click, string visiblePath = null, string enabledPath = null, string opacityPath = null, bool first = false)
        {
            var control = base.AddButton(text, image, click, visiblePath: visiblePath, enabledPath: enabledPath, opacityPath: opacityPath, first: first);
            control.AutomationId = id;
            ExtDevice.OnPlatform(() => { RemoveButtonBorder(control); });
            return control;
        }

        public View AddDoneButton(Action onClick, string isVisibleBindingPath = null, string label = null, string isEnabledBindingPath = null)
        {
            // The id stays fixed whatever label is shown, and the returned view is also stored in
            // LastButton.
            LastButton = AddButton("PageButtonBar_Done", label ?? "Common_Done", "ic_action_accept.png", onClick, visiblePath: isVisibleBindingPath, enabledPath: isEnabledBindingPath);
            return LastButton;
        }
        // The list pages' standard buttons, bound to the list view model's visibility flags.
        public View AddFindButton(Action onClick) => AddButton("Common_Find", "action_search.png", onClick, "IsFindButtonVisible");

        public View AddActionButton(Action onClick) => AddButton("Common_Action", "ic_action_event.png", onClick, "StatusIconIsVisible");

        public View AddDetailsButton(Action onClick) => AddButton("Common_Details", "List.png", onClick, "DrillDownVisible");

        /// <summary>
        /// The generated id is "PageButtonBar_Title", taken from the text after the underscore.
        /// </summary>
        public View AddCountButton(Action onClick, string isVisibleBindingPath = null) => AddButton("ItemCountView_Title", "itemcount.png", onClick, isVisibleBindingPath);

        public bool HasButtons() => Children.Count > 0;
        #endregion Add Buttons
    }
}
