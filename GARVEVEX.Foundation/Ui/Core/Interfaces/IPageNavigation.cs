using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GARVEVEX.Foundation.Ui.Core.Interfaces
{
    /// <summary>
    /// The app's page stack: Xamarin.Forms navigation plus finding, removing and returning to
    /// pages by type, and pushing from other threads.
    /// </summary>
    public interface IPageNavigation : INavigation
    {
        Task PushAsync<T>() where T : Page;
        Task PushAsyncWaitForFinish(Page page);
        void PopAsyncOnMainThread();
        void PopToRootAsyncOnMainThread();
        Page GetCurrentPage();
        Page GetPreviousPage();
        T FindPage<T>() where T : Page;
        bool IsCurrentPage<T>() where T : Page;
        void LaunchPageOnMainThread(Page page);
        void LaunchPageOnMainThread<T>() where T : Page;
        Task LaunchPageOnMainThreadAsync<T>() where T : Page;
        void InvokeOnMainThread<T>() where T : Page;
        Task NavigateToPage(Type leavePageType, Type returnToPageType, bool isBackNav = false, bool isAnimated = true, bool resetNavStack = true);
        void RemoveCurrentPage();
        void RemoveCurrentPage<T>() where T : Page;
        void RemovePage<T>(bool all = false) where T : Page;
        Task RemovePagesOfTypeFromStackEnd(Type pageType);
        bool ReturnToPage<T>(bool animated = true) where T : Page;
    }
}
