using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GARVEVEX.Foundation.Core.Interfaces;

namespace Ralbebex.Mobile.Ui.Util
{
    /// <summary>
    /// Create an acceptable random string
    /// Built from random SourceChars - set in localization file
    /// Can be flip-cased by default or not depending on settings
    /// </summary>
    public class RandomStringGenerator
    {
        /// <summary>
        /// Each character of Source can be used at most once per string.
        /// </summary>
        public string Source { get; set; } = "";
        public int NumChars { get; set; } = 8;
        public bool FlipCase { get; set; } = true;

        static Random random = new Random();
        /// <summary>
        /// CTor 
        /// </summary>
        /// <param name="localization"></param>
        public RandomStringGenerator(ILocalizationService localization)
        {
            Source = localization.GetString("RandomString_SourceChars");
        }

        public string Generate()
        {
            // An empty source or a non-positive count gives "." rather than an empty string.
            if (NumChars <= 0 || string.IsNullOrEmpty(Source)) return ".";

            // Build a list of the source characters
            List<char> appSourceChars = Source.ToCharArray().ToList();

            var sb = new StringBuilder();

            int i = 0;
            var doCase = false; // If flip case, start with lower case 
            // Output length is the smaller of NumChars and Source length; for example, a
            // 5-character source with NumChars 8 gives 5 characters.
            while (appSourceChars.Count > 0 && i < NumChars)
            {
                var nextIndex = random.Next(appSourceChars.Count);
                var nextChar = appSourceChars[nextIndex];

                // Taking the character out of the list stops it from being repeated.
                appSourceChars.RemoveAt(nextIndex);

                if (FlipCase)
                {
                    // Cases alternate lower, upper, lower and so on, whatever the case of the
                    // source characters.
                    nextChar = doCase ? char.ToUpper(nextChar) : char.ToLower(nextChar);
                    doCase = !doCase;
                }
                sb.Append(nextChar);

                i++;
            }

            return sb.ToString();
        }
    }
}
