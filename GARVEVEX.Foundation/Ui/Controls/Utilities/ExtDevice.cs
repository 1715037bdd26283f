using System;
using Xamarin.Forms;

namespace GARVEVEX.Foundation.Ui.Controls.Utilities
{
    /// <summary>Picks the action or value for the platform the app runs on.</summary>
    public static class ExtDevice
    {
        public static bool iOS => Device.RuntimePlatform == Device.iOS;

        private static bool Android => Device.RuntimePlatform == Device.Android;

        public static void OnPlatform(Action iOS = null, Action Android = null, Action Others = null)
        {
            (ExtDevice.iOS ? iOS : ExtDevice.Android ? Android : Others)?.Invoke();
        }

        public static T OnPlatform<T>(T iOS = default, T Android = default, T Others = default)
        {
            return ExtDevice.iOS ? iOS : ExtDevice.Android ? Android : Others;
        }
    }

    public static class ImageUtil
    {
        /// <summary>The image file of the app's resources with this name.</summary>
        public static ImageSource GetImageSource(string fileName, bool themed = true) => GetFileImageSource(fileName, themed);

        /// <param name="themed">Kept for the callers; the platform picks the themed variant by file name.</param>
        public static FileImageSource GetFileImageSource(string fileName, bool themed = true) => (FileImageSource)ImageSource.FromFile(fileName);
    }

    public static class ToolbarUtil
    {
        public static ToolbarItem AddToolbarItem(Page page, Action onClick, string text, string iconFileName)
        {
            var item = new ToolbarItem(text, iconFileName, onClick);
            page.ToolbarItems.Add(item);
            return item;
        }
    }

    /// <summary>
    /// Drops a click that follows the previous one within DebounceTimeMSecs, or that comes while
    /// clicks are blocked.
    /// </summary>
    public class ButtonDebouncer
    {
        private DateTime lastClick = DateTime.MinValue;
        private DateTime blockedUntil = DateTime.MinValue;
        private bool blocked;

        public long DebounceTimeMSecs { get; set; }

        public void HandleClick(Action onClick)
        {
            var now = DateTime.UtcNow;
            if (blocked || now < blockedUntil || (now - lastClick).TotalMilliseconds < DebounceTimeMSecs)
                return;
            lastClick = now;
            onClick();
        }

        public void BlockClicks()
        {
            blocked = true;
        }

        /// <summary>Clicks are taken again after the milliseconds given.</summary>
        public void UnblockClicks(long msecs)
        {
            blocked = false;
            blockedUntil = DateTime.UtcNow.AddMilliseconds(msecs);
        }
    }
}
