// Stand-in for Xamarin.Android.Support.v4: FileProvider, which shares a file of the app as a content Uri under the app's provider authority.
using System;
using Android.Content;

namespace Android.Support.V4.Content
{
	public class FileProvider : ContentProvider
	{
		public static Android.Net.Uri GetUriForFile (Context context, string authority, Java.IO.File file)
		{
			if (authority != context.PackageName + ".fileprovider")
				throw new ArgumentException ("Couldn't find meta-data for provider with authority " + authority);
			return Android.Net.Uri.Parse ("content://" + authority + "/" + Android.Net.Uri.Encode (file.AbsolutePath).Replace ("%2F", "/"));
		}
	}

	public abstract class ContentProvider : Java.Lang.Object
	{
	}
}
