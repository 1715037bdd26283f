using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Core.Utils;
using Xamarin.Forms;

namespace GARVEVEX.Foundation.Ui.Core.Services
{
    /// <summary>
    /// IPageNavigation over the navigation of a Xamarin.Forms NavigationPage. Pages asked for by
    /// type are created through the Resolver.
    /// </summary>
    public class PageNavigation : IPageNavigation
    {
        private readonly INavigation navigation;

        public PageNavigation(INavigation navigation)
        {
            this.navigation = navigation;
        }

        #region INavigation

        public IReadOnlyList<Page> NavigationStack => navigation.NavigationStack;
        public IReadOnlyList<Page> ModalStack => navigation.ModalStack;
        public void InsertPageBefore(Page page, Page before) => navigation.InsertPageBefore(page, before);
        public Task<Page> PopAsync() => navigation.PopAsync();
        public Task<Page> PopAsync(bool animated) => navigation.PopAsync(animated);
        public Task<Page> PopModalAsync() => navigation.PopModalAsync();
        public Task<Page> PopModalAsync(bool animated) => navigation.PopModalAsync(animated);
        public Task PopToRootAsync() => navigation.PopToRootAsync();
        public Task PopToRootAsync(bool animated) => navigation.PopToRootAsync(animated);
        public Task PushAsync(Page page) => navigation.PushAsync(page);
        public Task PushAsync(Page page, bool animated) => navigation.PushAsync(page, animated);
        public Task PushModalAsync(Page page) => navigation.PushModalAsync(page);
        public Task PushModalAsync(Page page, bool animated) => navigation.PushModalAsync(page, animated);
        public void RemovePage(Page page) => navigation.RemovePage(page);

        #endregion

        public Task PushAsync<T>() where T : Page => PushAsync(Resolver.Resolve<T>());

        /// <summary>Pushes the page; the task completes when the page has left the stack.</summary>
        public async Task PushAsyncWaitForFinish(Page page)
        {
            var finished = new TaskCompletionSource<bool>();
            void OnDisappearing(object sender, EventArgs e)
            {
                if (!NavigationStack.Contains(page))
                {
                    page.Disappearing -= OnDisappearing;
                    finished.TrySetResult(true);
                }
            }
            page.Disappearing += OnDisappearing;
            await PushAsync(page);
            await finished.Task;
        }

        public void PopAsyncOnMainThread() => ThreadUtil.BeginInvokeOnMainThread(async () => await PopAsync());

        public void PopToRootAsyncOnMainThread() => ThreadUtil.BeginInvokeOnMainThread(async () => await PopToRootAsync());

        public Page GetCurrentPage() => NavigationStack.LastOrDefault();

        public Page GetPreviousPage() => NavigationStack.Count > 1 ? NavigationStack[NavigationStack.Count - 2] : null;

        /// <summary>The topmost page of type T on the stack, or null.</summary>
        public T FindPage<T>() where T : Page => NavigationStack.OfType<T>().LastOrDefault();

        public bool IsCurrentPage<T>() where T : Page => GetCurrentPage() is T;

        public void LaunchPageOnMainThread(Page page) => ThreadUtil.BeginInvokeOnMainThread(async () => await PushAsync(page));

        public void LaunchPageOnMainThread<T>() where T : Page => ThreadUtil.BeginInvokeOnMainThread(async () => await PushAsync<T>());

        public Task LaunchPageOnMainThreadAsync<T>() where T : Page => Device.InvokeOnMainThreadAsync(() => PushAsync<T>());

        public void InvokeOnMainThread<T>() where T : Page => LaunchPageOnMainThread<T>();

        /// <summary>
        /// Leaves the pages of leavePageType on top of the stack: back to the page of
        /// returnToPageType when that is on the stack, else by taking those pages off.
        /// </summary>
        public async Task NavigateToPage(Type leavePageType, Type returnToPageType, bool isBackNav = false, bool isAnimated = true, bool resetNavStack = true)
        {
            if (returnToPageType != null && ReturnToPage(returnToPageType, isAnimated))
                return;
            await RemovePagesOfTypeFromStackEnd(leavePageType, isAnimated);
        }

        /// <summary>Takes the current page off the stack without animation.</summary>
        public void RemoveCurrentPage()
        {
            var page = GetCurrentPage();
            if (page != null)
                PopAsync(false);
        }

        /// <summary>Takes the current page off when it is a T.</summary>
        public void RemoveCurrentPage<T>() where T : Page
        {
            if (IsCurrentPage<T>())
                RemoveCurrentPage();
        }

        /// <summary>Removes the topmost page of type T, or every page of type T.</summary>
        public void RemovePage<T>(bool all = false) where T : Page
        {
            var pages = all ? NavigationStack.OfType<T>().ToList() : NavigationStack.OfType<T>().Reverse().Take(1).ToList();
            foreach (var page in pages)
            {
                if (page == GetCurrentPage())
                    PopAsync(false);
                else
                    RemovePage(page);
            }
        }

        public Task RemovePagesOfTypeFromStackEnd(Type pageType) => RemovePagesOfTypeFromStackEnd(pageType, false);

        private async Task RemovePagesOfTypeFromStackEnd(Type pageType, bool animated)
        {
            var count = NavigationStack.Reverse().TakeWhile(pageType.IsInstanceOfType).Count();
            if (count == 0 || count == NavigationStack.Count)
                return;
            var stack = NavigationStack.ToList();
            for (int i = stack.Count - count; i < stack.Count - 1; i++)
                RemovePage(stack[i]);
            await PopAsync(animated);
        }

        /// <summary>
        /// Takes every page above the topmost T off the stack so that T is shown; false when no T
        /// is on the stack.
        /// </summary>
        public bool ReturnToPage<T>(bool animated = true) where T : Page => ReturnToPage(typeof(T), animated);

        private bool ReturnToPage(Type pageType, bool animated)
        {
            var stack = NavigationStack.ToList();
            var index = stack.FindLastIndex(pageType.IsInstanceOfType);
            if (index < 0)
                return false;
            if (index < stack.Count - 1)
            {
                for (int i = index + 1; i < stack.Count - 1; i++)
                    RemovePage(stack[i]);
                PopAsync(animated);
            }
            return true;
        }
    }
}
