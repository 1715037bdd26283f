/*
 * Indexes measure values by owner id so callers can look up an item's measure by its item id. Only
 * measures groups whose level code parses to ITEM_SERVICE are kept. The constructor does all of
 * the work: it appends each qualifying group's non-null measures to a per-owner list in arrival
 * order. A lookup returns the first value recorded for that owner, or null if there is none.
 */
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Model.Enums;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    public class MeasuresMap
    {
        protected class MeasuresElementList : List<MessageMeasureElement>
        { }
        protected class MeasuresElementListMap : Dictionary<string, MeasuresElementList>
        { }

        private MeasuresElementListMap itemMap = new MeasuresElementListMap();

        public MeasuresMap( List<MessageMeasuresElement> measuresList )
        {
            if ( measuresList != null )
            {
                foreach ( MessageMeasuresElement meas in measuresList )
                {
                    // STOP is passed as the default, so a level code that doesn't parse cannot
                    // count as ITEM_SERVICE.
                    if ( EnumUtil.Parse( meas.LCode, RouteLevel.STOP ) == RouteLevel.ITEM_SERVICE )
                        BuildMap( itemMap, meas);
                }
            }
        }

        private void BuildMap( MeasuresElementListMap map, MessageMeasuresElement measuresElement )
        {
            foreach ( MessageMeasureElement meas in measuresElement.Measures )
            {
                   if ( meas.Value != null)
                   {
                       MeasuresElementList ownerMeasureList = null;
                       if ( map.TryGetValue( meas.OwnerId, out ownerMeasureList ) == false)
                       {
                           ownerMeasureList = new MeasuresElementList();
                           map.Add( meas.OwnerId, ownerMeasureList );
                       }
                       ownerMeasureList.Add( meas );
                   }
            }
        }

        public string GetItemMeasure( string itemId )
        {
            return GetMeasure( itemMap, itemId );
        }

        protected string GetMeasure( MeasuresElementListMap map, string ownerId )
        {
            if ( map != null )
            {
                MeasuresElementList meList = null;
                if ( map.TryGetValue( ownerId, out meList ) == true )
                {
                    // A list is created only when a measure is being added to it, so index 0
                    // always exists; later measures for the same owner are never returned.
                    return meList[0].Value;
                }
            }
            return null;
        }
    }
}
