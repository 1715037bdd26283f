namespace Ralbebex.Mobile.Ui.Interfaces
{
    /// <summary>
    /// A page that releases itself and its view model from the container once it is closed.
    /// </summary>
    public interface IClearablePage
    {
        bool IsCleared { get; }

        void Clear();
    }
}
