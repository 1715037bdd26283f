/*
 * Declares asynchronous pairing and unpairing by vin string, plus the current vin value.
 */
using System.Threading.Tasks;

namespace Ralbebex.Mobile.Communication.Rest.Interfaces
{
    public interface IGeotabVinSyncService
    {
        Task PairGeotabVin(string vin);
        Task UnpairGeotabVin(string vin);
        string CurrentVin { get; }
    }
}
