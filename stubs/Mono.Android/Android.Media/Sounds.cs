// Stand-in for the Android runtime (Mono.Android): android.media SoundPool and ToneGenerator; the machine has no speaker, so sounds load and play silently (with HOST_TRACE set, each tone the tone generator plays is written to standard error).
using Android.Content;

namespace Android.Media
{
	public class SoundPool : Java.Lang.Object
	{
		int next;

		public int Load (Context context, int resId, int priority) => ++next;

		public int Play (int soundId, float leftVolume, float rightVolume, int priority, int loop, float rate) => soundId;

		public class Builder : Java.Lang.Object
		{
			public Builder SetMaxStreams (int maxStreams) => this;
			public Builder SetAudioAttributes (AudioAttributes attributes) => this;
			public SoundPool Build () => new SoundPool ();
		}
	}

	public enum Stream
	{
		Notification = 5,
	}

	public enum Tone
	{
		PropAck = 25,
		PropNack = 26,
		PropBeep = 24,
	}

	public class ToneGenerator : Java.Lang.Object
	{
		public ToneGenerator (Stream streamType, int volume)
		{
		}

		public bool StartTone (Tone toneType, int durationMs)
		{
			if (System.Environment.GetEnvironmentVariable ("HOST_TRACE") != null)
				System.Console.Error.WriteLine ($"TONE: {toneType} {durationMs} ms");
			return true;
		}
	}
}
