/*
 * Checks for, launches and binds to another installed Android app named by PackageName.
 * IsInstalled and IsRunning compare that name with launcher activities and running processes,
 * StartApp opens the app's launch intent, and BindService binds to a service inside it. Results
 * are logged through Logger, which must be injected before StartApp or BindService run.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using GARVEVEX.Foundation.Core.Interfaces;

using Unity;


namespace Ralbebex.Mobile.Xrs.Android.Source
{
	public class AndroidExternalAppManager
	{
		[Dependency]
		public ILoggerService	Logger		{ get; set; }
		public string			PackageName { get; set; }

		/// <summary>
		/// Read when the object is constructed, so the application context must already exist by
		/// then.
		/// </summary>
		protected Context ctx = global::Android.App.Application.Context.ApplicationContext;

		public AndroidExternalAppManager( string packageName )
		{
			PackageName = packageName;
		}
		public bool IsInstalled()
		{
			var pm = global::Android.App.Application.Context.ApplicationContext.PackageManager;
			var intent = new Intent( Intent.ActionMain, null );
			intent.AddCategory( Intent.CategoryLauncher );

			// Only apps with a launcher activity are listed, and a match needs the activity's
			// process name to equal PackageName exactly.
			var list = pm.QueryIntentActivities( intent, 0 );
			if( list != null )
			{
				foreach( var packageInfo in list )
				{
					if( PackageName == packageInfo.ActivityInfo.ProcessName )
						return true;
				}
			}
			return false;
		}

		public bool IsRunning()
		{
			var manager = ctx.GetSystemService( Context.ActivityService ) as ActivityManager;
			var processes = manager.RunningAppProcesses;
			foreach( var process in processes )
			{
				// Exact comparison: only a process named exactly PackageName counts.
				if( PackageName == process.ProcessName )
					return true;
			}
			return false;
		}

		public void	StartApp()
		{
			try
			{
				var intent = global::Android.App.Application.Context.PackageManager.GetLaunchIntentForPackage( PackageName );
				// The launch intent is null when the package has no launcher activity, so this
				// case is logged instead.
				if( intent != null )
					ctx.StartActivity( intent );
				else
					Logger.Warning( "StartService failed -- could not find service {0} " + PackageName );
			}
			catch( Exception e )
			{
				Logger.Error( "StartService exception -- could not start service {0} " + PackageName );
				Logger.Error( e.StackTrace );
			}
		}

		public bool BindService( IServiceConnection serviceConnection, string actionName )
		{
			if( actionName == null )
				throw new ArgumentNullException( "BindService ActionName cannot be null" );
			else if( actionName.IndexOf( PackageName ) != 0 )
				throw new ArgumentException( "BindService ActionName '{0}' must contain package name", actionName );

			var intent = new Intent();
			intent.SetPackage( PackageName );
			intent.SetAction( actionName );

			// AutoCreate creates the service if needed, and true means only that the bind request
			// was accepted.
			if( ctx.BindService( intent, serviceConnection, Bind.AutoCreate ) ) // this actually connects the service
			{ 
				Logger.Information( "Bind service success: " + actionName );
				return true;
			}
			else
			{ 
				Logger.Warning( "Bind service FAILED: " + actionName );
				return false;
			}
		}
	}
}
