using System.Collections.Generic;
using Android.App;
using Android.Media;
using GARVEVEX.Foundation.Core.Droid.Interfaces;

namespace GARVEVEX.Foundation.Core.Droid.Services
{
    /// <summary>
    /// Standard beeps through the tone generator; the app's sounds through a sound pool, each
    /// loaded once by its raw resource id. With AggressiveTones the beeps play the app's sounds.
    /// </summary>
    public class DroidToneService : IDroidToneService
    {
        private const int BeepMs = 150;

        private readonly Dictionary<int, int> soundIds = new Dictionary<int, int>();
        private readonly SoundPool soundPool = new SoundPool.Builder().SetMaxStreams(2).Build();
        private readonly ToneGenerator toneGenerator = new ToneGenerator(Stream.Notification, 100);

        public bool AggressiveTones { get; set; }
        public int AggressiveGood { get; set; }
        public int AggressiveBad { get; set; }

        public void LoadSounds(int[] resourceIds)
        {
            foreach (var resourceId in resourceIds)
            {
                if (!soundIds.ContainsKey(resourceId))
                    soundIds[resourceId] = soundPool.Load(Application.Context, resourceId, 1);
            }
        }

        public void PlaySound(int resourceId)
        {
            if (soundIds.TryGetValue(resourceId, out var soundId))
                soundPool.Play(soundId, 1f, 1f, 1, 0, 1f);
        }

        public void GoodBeep()
        {
            if (AggressiveTones && soundIds.ContainsKey(AggressiveGood))
                PlaySound(AggressiveGood);
            else
                toneGenerator.StartTone(Tone.PropAck, BeepMs);
        }

        public void BadBeep()
        {
            if (AggressiveTones && soundIds.ContainsKey(AggressiveBad))
                PlaySound(AggressiveBad);
            else
                toneGenerator.StartTone(Tone.PropNack, BeepMs);
        }
    }
}
