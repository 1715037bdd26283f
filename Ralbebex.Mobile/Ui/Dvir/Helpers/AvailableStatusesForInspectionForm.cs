/*
 * Builds the list of swipe action buttons offered for one inspection form. The list is filled
 * once, in the constructor. Buttons appear only when the form's asset state is Rejected and the
 * record's inspection type is PreTrip or Inspection. In every other case the list stays empty.
 */
using System;
using System.Collections.Generic;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.UiControls.Enums;
using Ralbebex.Mobile.UiControls.SwipeElements;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Xamarin.Forms;
using static Ralbebex.Mobile.Dvir.Model.Enums.ModelEnums;

namespace Ralbebex.Mobile.Ui.Dvir.Helpers
{
	public class AvailableStatusesForInspectionForm : List<ActionButton>
	{
		private IConfiguration Config { get; set; }
		private ILocalizationService Localization { get; set; }

		private InspectionRecord CurrentInspectionRecord { get; set; }

		/// <summary>
		/// A null record counts as an ordinary Inspection.
		/// </summary>
		public InspectionType CurrentInspectionRecordInspectionType => CurrentInspectionRecord?.InspectionRecordType ?? InspectionType.Inspection;
		
		
		private InspectionForm InspectionForm { get; set; }

		/// <summary>
		/// Services are resolved before UpdateStatuses runs, since the list is filled immediately
		/// during construction.
		/// </summary>
		public AvailableStatusesForInspectionForm(InspectionRecord currentInspectionRecord, InspectionForm form) : base()
		{
			Localization = Resolver.Resolve<ILocalizationService>();
			Config = Resolver.Resolve<IConfiguration>();
			InspectionForm = form;
			CurrentInspectionRecord = currentInspectionRecord;

			UpdateStatuses();
		}

		private void UpdateStatuses()
		{
			// Clearing first means a repeated call never duplicates buttons.
			Clear();

			if(InspectionForm == null)
				return;
			
			// Enum.Parse throws if AssetState is null or not a name or value of AssetState. Only a
			// null form is guarded above.
			var state = (AssetState)Enum.Parse(typeof(AssetState),InspectionForm.AssetState);
			
			if (state == AssetState.Rejected)
			{
				if (CurrentInspectionRecordInspectionType == InspectionType.PreTrip
				    || CurrentInspectionRecordInspectionType == InspectionType.Inspection)
				{
					// The sort orders 1, 2 and 3 fix Remove, Replace and Cancel in that sequence.
					AddRemove();
					AddReplace();
					AddCancel();
				}
			}
		}

		private void AddRemove()
		{
			AddButton("ButtonActionType_REMOVE", "delete.png", ButtonActionType.REMOVE, 1);
		}

		private void AddReplace()
		{
			AddButton("ButtonActionType_REPLACE",
				"ic_action_undo.png", ButtonActionType.REPLACE, 2);
		}

		private void AddCancel()
		{
			AddButton("ButtonActionType_CANCEL", 
				"ic_action_cancel.png", ButtonActionType.CANCEL, 3);
		}

		private void AddButton(string textRscId, string imageSource, ButtonActionType actionType, int sortOrder)
		{
			Add(new ActionButton(textRscId,  imageSource, actionType, sortOrder:sortOrder));
		}
	}
}
