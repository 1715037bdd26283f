/*
 * Hands out process-wide integer ids that go up by one per call, starting from a seed taken from
 * the clock when the class loads.
 */
using System;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    public class LuidGenerator
    {
        private static object altLuidLock;
        private static int _nextAlternateLuid;

        static LuidGenerator()
        {
            altLuidLock = new object();
            // File time counts 100 ns ticks, so dividing by 100000 gives 10 ms units; masking to
            // 28 bits keeps the seed non-negative.
            long nowStamp = DateTime.Now.ToFileTimeUtc() / 100000;
            _nextAlternateLuid = (int)((0x0FFFFFFF) & nowStamp);
        }

        public static int Next
        {
            get
            {
                lock (altLuidLock)
                {
                    return (int)(_nextAlternateLuid++);
                }
            }
        }
    }
}
