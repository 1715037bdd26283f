/*
 * Holds a second in-memory MobileFormDataMap, separate from FieldDataMap's static one, that is
 * never loaded from or saved to the database. Updates append the same key=value text, and Clear
 * empties it.
 */
using Ralbebex.Mobile.Routing.Messages;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    public static class ReconcileMobileFormDataMap
    {
        private static readonly MobileFormDataMap map = new MobileFormDataMap();

        public static string GetMobileFormData(string ownerId)
        {
            return map.GetMobileFormData(ownerId);
        }

        public static void Update(List<MessageFieldDatasElement> fieldData)
        {
            map.Update(fieldData);
        }

        public static void Update(string ownerId, string fieldId, string value)
        {
            // Routes through FieldDataMap so that empty owners, fields or values are dropped here
            // too.
            FieldDataMap.Update(map, ownerId, fieldId, value);
        }

        internal static void Clear()
        {
            map.Clear();
        }
    }
}
