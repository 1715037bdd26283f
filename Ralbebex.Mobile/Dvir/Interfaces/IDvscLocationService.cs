/*
 * Declares a pair of calls to start and stop GPS listening.
 */
namespace Ralbebex.Mobile.Dvir.Interfaces
{
    public interface IDvscLocationService
    {
        void StartGpsListening();

        void StopGPSListening();
    }
}
