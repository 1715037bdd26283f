namespace Ralbebex.Mobile.Ui.Interfaces
{
    /// <summary>
    /// A page that keeps the busy indicator while navigation moves to or from it.
    /// </summary>
    public interface IBusyTransitionPage
    {
    }
}
