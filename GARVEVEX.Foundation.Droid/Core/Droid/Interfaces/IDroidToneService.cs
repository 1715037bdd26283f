namespace GARVEVEX.Foundation.Core.Droid.Interfaces
{
    /// <summary>
    /// Plays the scanner feedback: the standard good and bad beeps, or, with AggressiveTones, the
    /// app's own sounds (raw resources loaded with LoadSounds).
    /// </summary>
    public interface IDroidToneService
    {
        bool AggressiveTones { get; set; }
        int AggressiveGood { get; set; }
        int AggressiveBad { get; set; }
        void LoadSounds(int[] resourceIds);
        void PlaySound(int resourceId);
        void GoodBeep();
        void BadBeep();
    }
}
