/*
 * Parameterless delegate that returns a bool, for callers that need a yes or no answer.
 */
namespace Ralbebex.Mobile.Ui.Helpers
{
    public delegate bool BoolAction();
}
