namespace GARVEVEX.Foundation.Ui.Core.Interfaces
{
    /// <summary>A page whose content can be cleared when it leaves the stack.</summary>
    public interface IClearablePage
    {
        void Clear();
    }

    /// <summary>Marks a page that shows the busy overlay while it is being built.</summary>
    public interface IBusyTransitionPage
    {
    }
}
