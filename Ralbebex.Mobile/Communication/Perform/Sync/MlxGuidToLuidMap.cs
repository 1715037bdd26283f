/*
 * Holds only a protected string-to-int dictionary that no member here initializes.
 */
using System.Collections.Generic;

namespace Ralbebex.Mobile.Communication.Perform.Sync {
    public class MlxGuidToLuidMap {

        protected Dictionary<string, int> guidToLuidMap;

    }
}
