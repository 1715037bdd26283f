using System;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui
{
    /// <summary>
    /// A ModalNavigationPage should be used when pushing a navigation-style page modally.
    /// It automatically adds a Cancel button to the root page (content page) when pushed, and is notified of taps on that button.
    /// Note: This is not meant for the app's root navigation-style stack! Only for such stacks being pushed modally ontop of another navigation.
    /// </summary>
    public class ModalNavigationPage : NavigationPage
    {
        public event Action CancelButtonTapped;

        private string cancelButtonTitle;
        private ContentPage rootPage;
        private Action onCancelButton;

        private ToolbarItem cancelButton;

        /// <param name="cancelButtonTitle">Probably should be Localization.GetString("HighPriority_Cancel", false) or such</param>
        /// <param name="onCancelButton">Same as registering a CancelButtonTapped object, but this instance will be removed from the event when the page disappears.
        /// When the page appears again it will be re-added to the event. Only added so devs can somewhat easily register to tap events.</param>
        public ModalNavigationPage(string cancelButtonTitle, Action onCancelButton = null)
        {
            // No root page is passed here, so rootPage stays null and OnAppearing adds the Cancel
            // button to no page.
            Initialize(cancelButtonTitle, null, onCancelButton);
        }

        /// <param name="cancelButtonTitle">Probably should be Localization.GetString("HighPriority_Cancel", false) or such</param>
        /// <param name="rootPage">The page that will be the root page</param>
        /// <param name="onCancelButton">Same as registering a CancelButtonTapped object, but this instance will be removed from the event when the page disappears.
        /// When the page appears again it will be re-added to the event. Only added so devs can somewhat easily register to tap events.</param>
        public ModalNavigationPage(string cancelButtonTitle, ContentPage rootPage, Action onCancelButton = null)
            : base(rootPage)
        {
            Initialize(cancelButtonTitle, rootPage, onCancelButton);
        }

        private void Initialize(string cancelButtonTitle, ContentPage rootPage = null, Action onCancelButton = null)
        {
            this.cancelButtonTitle = cancelButtonTitle;
            this.onCancelButton = onCancelButton;
            // The Cancel button goes to the root page's toolbar only when this page appears, not
            // when it is built.
            this.rootPage = rootPage;

            // Factories not possible due to the tapped event bubbling no matter where this object is placed.
            cancelButton = new ToolbarItem(this.cancelButtonTitle, null, () => CancelButtonTapped());
        }

        /// <summary>
        /// Adds the cancel button to the root page and the onCancelButton event;
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The Contains check keeps a single Cancel button on the root page when the page
            // appears more than once.
            if (rootPage != null && !rootPage.ToolbarItems.Contains(cancelButton))
            {
                rootPage.ToolbarItems.Add(cancelButton);
            }

            if (onCancelButton != null)
            {
                // onCancelButton is added here and removed in OnDisappearing, so it is called only
                // while the page is shown. It is subscribed before the back handler below, so it
                // runs before the back navigation starts.
                CancelButtonTapped += onCancelButton;
            }

            // A Cancel tap calls every subscriber in the order it was added, then this handler
            // sends a back press.
            CancelButtonTapped -= SendBackOnCancel;
            CancelButtonTapped += SendBackOnCancel;
        }

        private void SendBackOnCancel()
        {
            SendBackButtonPressed();
        }

        /// <summary>
        /// Removes the onCancelButton from the tapped event.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if (onCancelButton != null)
            {
                // Only onCancelButton is removed here. Handlers registered directly on
                // CancelButtonTapped stay subscribed.
                CancelButtonTapped -= onCancelButton;
            }
        }
    }
}
