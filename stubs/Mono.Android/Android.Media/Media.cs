// Stand-in for the Android runtime (Mono.Android): android.media ringtone and audio attributes; the machine plays no sound.
namespace Android.Media
{
	public enum RingtoneType
	{
		Ringtone = 1,
		Notification = 2,
		Alarm = 4,
	}

	public enum AudioContentType
	{
		Unknown = 0,
		Speech = 1,
		Music = 2,
		Movie = 3,
		Sonification = 4,
	}

	public enum AudioUsageKind
	{
		Unknown = 0,
		Media = 1,
		Notification = 5,
		NotificationRingtone = 6,
	}

	public static class RingtoneManager
	{
		public static Android.Net.Uri GetDefaultUri (RingtoneType type) => Android.Net.Uri.Parse ("content://settings/system/" + type.ToString ().ToLowerInvariant ());
	}

	public sealed class AudioAttributes : Java.Lang.Object
	{
		public class Builder : Java.Lang.Object
		{
			public Builder SetContentType (AudioContentType contentType) => this;
			public Builder SetUsage (AudioUsageKind usage) => this;
			public AudioAttributes Build () => new AudioAttributes ();
		}
	}
}
