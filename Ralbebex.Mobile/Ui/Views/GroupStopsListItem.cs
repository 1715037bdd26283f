/*
 * Turns one Stop into a selectable list row. The constructor wraps the stop in a StopTierModel,
 * and each display property reads directly from that model.
 */
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Routing.Model.Models;

using Unity;

namespace Ralbebex.Mobile.Ui.Views
{
	public class GroupStopsListItem : SelectListItem
	{
		public Stop Stop
		{
			get; set;
		}
		public StopTierModel StopTierModel
		{
			get; set;
		}
		public GroupStopsListItem(IUnityContainer container, Stop stop)
		{
			Stop = stop;

			StopTierModel = new StopTierModel(stop);
		}

		public override string Label
		{
			get { return StopTierModel.MainText; }
		}
		public string InfoText1
		{
			get { return StopTierModel.InfoText1; }
		}
		public string InfoText2
		{
			get { return StopTierModel.InfoText2; }
		}
		/// <summary>
		/// The row always shows the model's unchecked image name. No checked variant is returned
		/// here.
		/// </summary>
		public override string Icon
		{
			get { return StopTierModel.UncheckedImageName; }
		}
		public string ImageLabel
		{
			get { return StopTierModel.IconText; }
		}
	}
}
