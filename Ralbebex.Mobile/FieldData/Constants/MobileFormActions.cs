/*
 * Names the mobile form action strings and maps them onto field data form actions, depending on
 * the routing entity involved. ConvertToFDAction picks a branch from the entity's runtime type and
 * then from the action. Any pair without a mapping returns the action string unchanged.
 */
using Ralbebex.Mobile.FieldData.Constants;

namespace Ralbebex.Mobile.FieldData.Constants {
	public class MobileFormActions
	{
		/// <summary>
		/// These values are compared by exact, case-sensitive string matching in ConvertToFDAction,
		/// so the spaces and hyphens must match the incoming actions exactly.
		/// </summary>
		public const string Service = "Service";
		public const string Activity = "Activity";
		public const string SafetyInspection = "Safety Inspection";

		public const string DepartCenter = "Depart Center";
		public const string StopBegin = "Stop-Begin";
		public const string StopDone = "Stop-Done";
		public const string StopEnd = "Stop-End";
		public const string ArriveAtFinalDepot = "Arrive Center";
		public const string Receive = "Receive";
		public const string ReceiveBegin = "Receive-Begin";
		public const string ReceiveEnd = "Receive-End";
		public const string Load = "Load";
		public const string LoadBegin = "Load-Begin";
		public const string LoadEnd = "Load-End";
		public const string Transfer = "Transfer";
		public const string ArriveAtFinalDepotPlusReceive = "Arrive Center plus Receive";

        /// <summary>
        /// Example: "Stop-Done" with a customer stop returns FormActions.Complete. "Stop-Done" with
        /// a start depot hits no case, breaks out and returns "Stop-Done" itself.
        /// </summary>
        public static string ConvertToFDAction(string action, object routingEntity) {
		    switch (routingEntity) {
		        // A route maps only Activity and Safety Inspection. Every other action falls
		        // through to the unchanged return.
		        case Routing.Model.Models.Route _:
		            switch (action) {
		                case Activity:
		                    return FormActions.NONE;
		                case SafetyInspection:
		                    return FormActions.StartOfTrip;
		            }

		            break;

		        case Routing.Model.Models.Stop stop: {
			        // The stop flags are tested in this order, so a stop with several flags set
			        // takes only the first matching branch. Actions missing from that branch break
			        // out to the fallback.
			        if (stop.IsStartDepot)
				        switch (action) {
					        case StopBegin:
						        return FormActions.Arrive;
					        case DepartCenter:
						        return FormActions.Complete;
				        }
			        else if (stop.IsCustomerStop)
				        switch (action) {
					        case StopBegin:
						        return FormActions.Arrive;
					        case StopDone:
						        return FormActions.Complete;
					        case StopEnd:
						        return FormActions.Leave;
				        }
			        else if (stop.IsFinalDepot)
				        switch (action) {
					        case ArriveAtFinalDepot:
						        return FormActions.Arrive;
					        case ReceiveBegin:
						        return FormActions.Begin;
					        case ReceiveEnd:
						        return FormActions.Complete;
				        }
			        else if (stop.IsAdHocDepot)
				        switch (action) {
					        case ReceiveBegin:
						        return FormActions.Begin;
					        case ReceiveEnd:
						        return FormActions.Complete;
				        }

			        break;
		        }
		        case Routing.Model.Models.Item _: // manual scan
		            switch (action) {
		                case Service:
		                case Receive:
		                    // Scanned items map to Complete and unscanned ones to ManualComplete.
		                    // Other item actions fall through unchanged.
		                    return ((Routing.Model.Models.Item) routingEntity).IsScanned ? FormActions.Complete : FormActions.ManualComplete;
		            }

		            break;
		    }

		    return action;
		}
	}
}
