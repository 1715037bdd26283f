using Ralbebex.Mobile.Communication.Events;

namespace Ralbebex.Mobile.FieldData.Interfaces {
	/// <summary>
	/// An object (usually a Service) that implements this interface is able to receive, interpret and store
	/// dynamic screen configuration messages with the help of a class that implements the IFieldDataSqlService interface.
	/// </summary>
	public interface IFieldDataReceiver {
		/// <summary>
		/// Handler for incoming MobileForm messages
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void OnMessage(object sender, MessageEventArgs e);

		/// <summary>
		/// Removes any previously saved fielddata from local database
		/// </summary>
		void RemoveFieldData();

		/// <summary>
		/// This property should return true if fielddata has been saved (through OnMessage), false if not.
		/// </summary>
		bool FieldDataSaved { get; }
	}
}
