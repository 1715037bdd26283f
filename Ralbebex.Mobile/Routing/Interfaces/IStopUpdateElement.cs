/*
 * Carries a stop's id, key and original id, all settable.
 */
namespace Ralbebex.Mobile.Routing.Interfaces
{
    public  interface IStopUpdateElement
    {
        string StopId { get; set; }

        string StopKey { get; set; }

        string OriginalStopId { get; set; }

    }
}
