/*
 * Direction of a stop transfer, with Unknown as the default value 0.
 */
namespace Ralbebex.Mobile.Ui.ViewModels
{
    public enum TransferStopsMode
    {
        Unknown,
        Send,
        Receive,
    }
}
