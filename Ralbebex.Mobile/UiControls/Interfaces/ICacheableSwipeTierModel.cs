namespace Ralbebex.Mobile.UiControls.Interfaces
{
    /// <summary>
    /// For swipeable-tier-model classes that are used in RefreshableTextCell
    /// to make sure the DataTemplate gets the updated information.
    /// </summary>
    public interface ICacheableSwipeTierModel
    {
        /// <summary>
        /// This value should be overridden to accommodate the changes
        /// in the tier-models properties so that their hashing is different.
        /// </summary>
        /// <remarks>
        /// If you want this on the model base then we will have to pull on in using references of Foundation core and module core.
        /// </remarks>
        object HashKey { get; }
    }
}
