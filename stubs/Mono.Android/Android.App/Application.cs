// Stand-in for the Android runtime (Mono.Android): android.app.Application, the process's one application object.
using System;
using System.Threading;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
	public class Application : ContextWrapper
	{
		public Application ()
		{
		}

		protected Application (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>The application context; set by the host before the application is created.</summary>
		public static Context Context { get; set; }

		/// <summary>The main thread's context; set by the host.</summary>
		public static SynchronizationContext SynchronizationContext { get; set; }

		public virtual void OnCreate ()
		{
		}

		public virtual void OnTerminate ()
		{
		}
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ApplicationAttribute : Attribute
	{
		public string Label { get; set; }
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public bool MainLauncher { get; set; }
		public string Label { get; set; }
		public string Theme { get; set; }
		public bool NoHistory { get; set; }
		public bool Exported { get; set; }
		public Android.Content.PM.LaunchMode LaunchMode { get; set; }
		public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
		public Android.Views.SoftInput WindowSoftInputMode { get; set; }
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ServiceAttribute : Attribute
	{
		public string Label { get; set; }
		public bool Exported { get; set; }
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute (string [] actions)
		{
			Actions = actions;
		}

		public string [] Actions { get; }
		public string [] Categories { get; set; }
		public string DataMimeType { get; set; }
		public string DataScheme { get; set; }
		public string [] DataSchemes { get; set; }
		public string DataPath { get; set; }
		public string DataHost { get; set; }
	}
}
