/*
 * Numbers reconcile types. None, Arrive, Depart and Undefined are serialized as "0" to "3", each
 * with many aliases. Swap, Delivery and Convert are 6 to 8, which leaves 4 and 5 unnamed.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Core.Enums
{
    public enum ReconcileType
    {
        [XmlEnum("0")]
		None = 0,
		NONE = None,
		NOTRECONCILESTOP = None,
        [XmlEnum("1")]
		Arrive = 1,
		RECONCILEARRIVE = Arrive,
		ARRIVAL = Arrive,
		Arrival = Arrive,
		ReconcileArrive = Arrive,
		ArrivalReconcile = Arrive,
		DepotArrive = Arrive,
		/// <summary>
		/// End aliases Arrive, while Start below aliases Depart.
		/// </summary>
		End = Arrive,
		SERECV = Arrive,
        [XmlEnum("2")]
		Depart = 2,
		RECONCILEDEPART = Depart,
		DEPARTURE = Depart,
		Departure = Depart,
		DepartureReconcile = Depart,
		DepotDepart = Depart,
		Start = Depart,
        [XmlEnum("3")]
		Undefined = 3,
		UNDEFINED = Undefined,
		// Values that only callers name.
		Swap = 6,
		Delivery = 7,
		Convert = 8,
    }
}
