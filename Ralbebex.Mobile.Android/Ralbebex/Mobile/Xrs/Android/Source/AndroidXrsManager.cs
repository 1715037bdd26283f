/*
 * Connects to the external XRS app through an Android bound service and relays string messages to
 * it. Initialize creates the shared XrsServiceConnection, starts the app if it is installed but
 * not running, and requests the bind. Android later calls OnServiceConnected, which builds the
 * IIPCCommunicator proxy that SendMessage uses. Until then, or if Initialize was never called,
 * SendMessage returns null.
 */
using System;

using Android.Content;
using Android.OS;
using Android.Runtime;

using Com.Allera.Ignition.Communicator;

using GARVEVEX.Foundation.Core.Interfaces;

using Unity;

using Ralbebex.Mobile.Xrs.Interfaces;

using static Android.Content.PM.PackageManager;

namespace Ralbebex.Mobile.Xrs.Android.Source
{
	public class AndroidXrsManager : IXrsManager
	{
		public const string	ACTION_XRS_API		= "com.allera.ignition.communicator.getData";
		public const string	PACKAGE_XRS_API		= "com.allera.ignition";

		[Dependency]
		public IUnityContainer		Container	{ get; set; }
		[Dependency]
		public ILoggerService		Logger		{ get; set; }

		public bool XrsSupported { get { return true; } }
		public bool XrsInstalled { get { return AppMgr.IsInstalled(); } }

		protected XrsServiceConnection	xrsServiceConnection;
		private AndroidExternalAppManager _appMgr;
		/// <summary>
		/// Created lazily and built up by the container so its Logger is injected, which requires
		/// Container to be set first.
		/// </summary>
		protected AndroidExternalAppManager AppMgr { get { return _appMgr ?? (_appMgr = Container.BuildUp( new AndroidExternalAppManager(PACKAGE_XRS_API))); } }
		/// <summary>
		/// Becomes true once Initialize runs, even if the app is missing or the bind failed.
		/// </summary>
		public bool IsInitialized { get { return xrsServiceConnection != null; } }

		public bool Initialize( Action postConnectAction )
		{
			var success = false;
			// Each call replaces any earlier connection object and its messenger.
			xrsServiceConnection = new XrsServiceConnection { PostConnectAction = postConnectAction };

			if( AppMgr.IsInstalled() )
			{ 
				if( !AppMgr.IsRunning() )
				{
					Logger.Information( "Starting XRS" );
					AppMgr.StartApp();
				}
				// The bind is asynchronous, so success does not mean the messenger is ready yet.
				success = AppMgr.BindService( xrsServiceConnection, ACTION_XRS_API );
			}
			else
			{ 
				Logger.Warning( "XRS is not installed" );
			}
			return success;
		}

		public string SendMessage( string msg )
		{
			string response = null;
			try
			{ 
				if( xrsServiceConnection != null )
				{
					// Still null until OnServiceConnected has run, and then no call is made and
					// null is returned.
					var comm = xrsServiceConnection.messenger;
					if( comm != null )
						response = comm.SendCommandToServer( msg );
				}
				else
					Logger.Warning( "XRS message not sent -- service connection not initialized" );
			}
			catch( Exception e )
			{ 
				// Exceptions from the remote call are logged and swallowed, giving a null
				// response.
				Logger.Warning( "XRS send exception: {0}", e.StackTrace );
			}
			return response;
		}
	}

	/// <summary>
	/// Receives Android's bind callbacks and holds the binder and proxy that AndroidXrsManager
	/// reads.
	/// </summary>
	public class XrsServiceConnection : Java.Lang.Object, IServiceConnection
	{
		internal IBinder				binder;
		internal IIPCCommunicator		messenger;

		internal Action	PostConnectAction { get; set; }

		public void OnServiceConnected( ComponentName name, IBinder binder )
		{
			try
			{
				this.binder = binder;
				// Wraps the raw binder in an IIPCCommunicator proxy before the post-connect action
				// runs, so that action can already send messages.
				messenger = IIPCCommunicatorStub.AsInterface( binder );
				if( PostConnectAction != null )
					PostConnectAction();
			}
			catch( Exception )
			{ }
		}

		public void OnServiceDisconnected( ComponentName name )
		{
			// Both references are cleared together, so SendMessage returns null until a new
			// connection arrives.
			if( binder != null )
			{
				binder = null;
				messenger = null;
			}
		}
	}
}
