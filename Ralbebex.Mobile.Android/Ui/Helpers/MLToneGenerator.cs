/*
 * Plays feedback tones through the platform tone service. The constructor loads three raw sound
 * resources and registers the good and bad ones with the service. Each good or bad call then picks
 * either a loaded sound or the service's standard beep. The loaded sounds are used only when
 * AggressiveTones is on and the caller asks for an aggressive tone, while the complete tone always
 * plays its loaded sound.
 */
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Android.Ui.Helpers
{
    class MLToneGenerator
    {
        private bool _aggressiveTones;

        public bool AggressiveTones
        {
            get { return _aggressiveTones; }
            set
            {
                _aggressiveTones = value;
                ToneService.AggressiveTones = value;
            }
        }

        private GARVEVEX.Foundation.Core.Droid.Interfaces.IDroidToneService _toneService;
        private GARVEVEX.Foundation.Core.Droid.Interfaces.IDroidToneService ToneService
        {
            get
            {
                // Resolved on first use and cached, so the constructor's first access performs the
                // lookup.
                return _toneService ?? (_toneService = Resolver.Resolve<GARVEVEX.Foundation.Core.Droid.Interfaces.IDroidToneService>());
            }
        }

        readonly int aggressiveGood = Resource.Raw.masterlink_good;
        readonly int aggressiveBad = Resource.Raw.masterlink_bad;
        readonly int aggressiveComplete = Resource.Raw.masterlink_complete;

        public MLToneGenerator()
        {
            int[] sounds = new int[] { aggressiveGood, aggressiveBad, aggressiveComplete };
            ToneService.LoadSounds(sounds);
            ToneService.AggressiveBad = aggressiveBad;
            ToneService.AggressiveGood = aggressiveGood;
        }

        public void GoodTone(bool aggressive = false)
        {
            // Both flags must be true: with AggressiveTones on but aggressive false, the normal
            // beep plays.
            if (AggressiveTones & aggressive)
                ToneService.PlaySound(aggressiveGood);
            else
                ToneService.GoodBeep();
        }

        public void BadTone(bool aggressive = false)
        {
            if (AggressiveTones & aggressive)
                ToneService.PlaySound(aggressiveBad);
            else
                ToneService.BadBeep();
        }

        public void CompleteTone()
        {
            ToneService.PlaySound(aggressiveComplete);
        }
    }
}
