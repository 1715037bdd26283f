namespace GARVEVEX.Foundation.Core.Interfaces
{
    /// <summary>
    /// The busy overlay as registered by the dialog layer.
    /// </summary>
    public interface IBusyIndicator
    {
    }
}
