/*
 * Defines a callback that takes a message id; it is the type of SendLogs's optional toast
 * parameter.
 */
namespace Ralbebex.Mobile.Core.Interfaces
{
    public delegate void ToastAction(string messageId);
}
