/*
 * Result codes where success is zero and failure is minus one.
 */
namespace Ralbebex.Mobile.Persistence.Enums
{
    public enum ReturnType
    {
        Success = 0,
        Failure = -1
    }
}
