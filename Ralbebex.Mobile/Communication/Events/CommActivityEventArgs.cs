/*
 * Holds event data for a Geotab VIN sync. GeotabVinSyncEventArgs carries the server's response
 * body and a message. GeotabVinPreSyncEventArgs carries a message and whether the pending sync may
 * be cancelled. The parameterless constructors leave the strings null and Cancelable false.
 */
using System;

namespace Ralbebex.Mobile.Communication.Events
{
    public class GeotabVinSyncEventArgs : EventArgs
    {
        public GeotabVinSyncEventArgs() { }
	
		public GeotabVinSyncEventArgs(string responseBody, string message)
		{
			ResponseBody = responseBody;
			Message = message;
		}

		public string ResponseBody { get; set; }
        
		public string Message { get; set; }
    }
    
	public class GeotabVinPreSyncEventArgs : EventArgs
    {
		public GeotabVinPreSyncEventArgs() { }

		public GeotabVinPreSyncEventArgs(string message, bool cancelable)
		{
			Message = message;
			Cancelable = cancelable;
		}

		public string Message { get; set; }
		
		public bool Cancelable { get; set; }

	}
}
