namespace Ralbebex.Mobile.UiControls.Interfaces
{
    /// <summary>
    /// Style dictionary contract.
    /// </summary>
    public interface IStyleDictionary
    {
        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="key">The key.</param>
        string GetValue(string key);
    }
}
