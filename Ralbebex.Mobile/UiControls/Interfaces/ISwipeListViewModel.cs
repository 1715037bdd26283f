namespace Ralbebex.Mobile.UiControls.Interfaces
{
    /// <summary>
    /// Handles the result from tapping on cell/row.
    /// </summary>
    public interface ISwipeListViewModel
    {
        /// <summary>
        /// Resets the items.
        /// </summary>
        void ResetItems();
    }
}
