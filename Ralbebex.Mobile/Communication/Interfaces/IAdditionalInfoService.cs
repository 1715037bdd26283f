/*
 * Exposes connection status details as strings, plus a queue size that may be null.
 */
namespace Ralbebex.Mobile.Communication.Interfaces
{
    public interface IAdditionalInfoService
    {
		string LastTimeDisconnected { get; set; }
		
		string LastTimeConnected { get; set; }
        
		string LastDetectedType { get; set; }

		int? QueueSize { get; }
        
        string ExceptionAbbreviated { get; set; }
    }
}
