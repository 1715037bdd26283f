// Stand-in for the Android runtime (Mono.Android): android.content.Intent, ComponentName and the service-connection callback.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
	public class Intent : Java.Lang.Object, IParcelable
	{
		public const string ActionMain = "android.intent.action.MAIN";
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string ActionDial = "android.intent.action.DIAL";
		public const string ActionBatteryChanged = "android.intent.action.BATTERY_CHANGED";
		public const string CategoryDefault = "android.intent.category.DEFAULT";
		public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
		public const string CategoryLauncher = "android.intent.category.LAUNCHER";
		public const string ExtraStream = "android.intent.extra.STREAM";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string ExtraIntent = "android.intent.extra.INTENT";
		public const string ExtraTitle = "android.intent.extra.TITLE";

		readonly Bundle extras = new Bundle ();

		public Intent ()
		{
		}

		public Intent (string action)
		{
			Action = action;
		}

		public Intent (string action, Android.Net.Uri uri) : this (action)
		{
			Data = uri;
		}

		public Intent (Context packageContext, Type type)
		{
			SetClass (packageContext, type);
		}

		/// <summary>Copies action, data, type, component, flags, categories and extras.</summary>
		public Intent (Intent o)
		{
			Action = o.Action;
			Data = o.Data;
			Type = o.Type;
			Component = o.Component;
			ComponentType = o.ComponentType;
			Package = o.Package;
			Flags = o.Flags;
			Categories.UnionWith (o.Categories);
			extras.PutAll (o.extras);
		}

		public string Action { get; set; }
		public Android.Net.Uri Data { get; set; }
		public string Type { get; private set; }
		public string Package { get; private set; }
		public ComponentName Component { get; private set; }
		/// <summary>The managed class of the component this intent names (SetClass), which the host creates.</summary>
		public Type ComponentType { get; private set; }
		public ActivityFlags Flags { get; private set; }
		public ISet<string> Categories { get; } = new HashSet<string> ();
		public Bundle Extras => extras.IsEmpty ? null : new Bundle (extras);

		public Intent SetAction (string action) { Action = action; return this; }
		public Intent SetType (string type) { Type = type; return this; }
		public Intent SetPackage (string packageName) { Package = packageName; return this; }
		public Intent SetFlags (ActivityFlags flags) { Flags = flags; return this; }
		public Intent AddFlags (ActivityFlags flags) { Flags |= flags; return this; }
		public Intent AddCategory (string category) { Categories.Add (category); return this; }

		public Intent SetClass (Context packageContext, Type type)
		{
			ComponentType = type;
			Component = new ComponentName (packageContext?.PackageName, type.FullName);
			return this;
		}

		public Intent SetClassName (string packageName, string className)
		{
			Component = new ComponentName (packageName, className);
			ComponentType = null;
			return this;
		}

		public Intent PutExtras (Bundle bundle) { extras.PutAll (bundle); return this; }
		public Intent PutExtra (string name, string value) { extras.Put (name, value); return this; }
		public Intent PutExtra (string name, string [] value) { extras.Put (name, value); return this; }
		public Intent PutExtra (string name, bool value) { extras.Put (name, value); return this; }
		public Intent PutExtra (string name, int value) { extras.Put (name, value); return this; }
		public Intent PutExtra (string name, IParcelable value) { extras.Put (name, value); return this; }
		public Intent PutExtra (string name, IParcelable [] value) { extras.Put (name, value); return this; }
		public Intent PutExtra (string name, Java.Lang.ICharSequence value) { extras.Put (name, value); return this; }

		public string GetStringExtra (string name) => extras.GetString (name);
		public int GetIntExtra (string name, int defaultValue) => extras.Get (name) is int value ? value : defaultValue;
		public IParcelable [] GetParcelableArrayExtra (string name) => extras.Get (name) as IParcelable [];

		/// <summary>The app's own named class, else the activity of the installed app that takes the intent.</summary>
		public ComponentName ResolveActivity (Android.Content.PM.PackageManager pm)
		{
			var other = ComponentType == null ? pm.QueryIntentActivities (this, 0).FirstOrDefault ()?.ActivityInfo : null;
			return ComponentType != null ? Component : other == null ? null : new ComponentName (other.PackageName, other.Name);
		}

		public static Intent CreateChooser (Intent target, string title)
		{
			return new Intent (ActionChooser).PutExtra (ExtraIntent, target).PutExtra (ExtraTitle, title);
		}
	}

	public class ComponentName : Java.Lang.Object
	{
		public ComponentName (string pkg, string cls)
		{
			PackageName = pkg;
			ClassName = cls;
		}

		public string PackageName { get; }
		public string ClassName { get; }
	}

	public interface IServiceConnection : IJavaObject
	{
		void OnServiceConnected (ComponentName name, IBinder service);
		void OnServiceDisconnected (ComponentName name);
	}

	[Flags]
	public enum Bind
	{
		None = 0,
		AutoCreate = 1,
	}

	[Flags]
	public enum ActivityFlags
	{
		GrantReadUriPermission = 0x1,
		GrantWriteUriPermission = 0x2,
		NoHistory = 0x40000000,
		SingleTop = 0x20000000,
		NewTask = 0x10000000,
		ClearTop = 0x4000000,
		ReorderToFront = 0x20000,
		ClearTask = 0x8000,
	}
}
