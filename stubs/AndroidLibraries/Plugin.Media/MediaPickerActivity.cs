// Stand-in for Xam.Plugin.Media (Android): the activity that takes or picks the picture; the host's camera (CrossMedia's Choose hook) does its work here.
using System;
using Android.App;

namespace Plugin.Media
{
	public class MediaPickerActivity : Activity
	{
		static event EventHandler<MediaPickedEventArgs> MediaPicked;

		static void OnMediaPicked (MediaPickedEventArgs e) => MediaPicked?.Invoke (null, e);
	}

	public class MediaPickedEventArgs : EventArgs
	{
		public MediaPickedEventArgs (int id, bool isCanceled, Abstractions.MediaFile media = null)
		{
			RequestId = id;
			IsCanceled = isCanceled;
			Media = media;
		}

		public int RequestId { get; }
		public bool IsCanceled { get; }
		public Abstractions.MediaFile Media { get; }
	}
}
