using System;
using System.Threading.Tasks;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Unity;
using Ralbebex.Mobile.Ui.Models;
using System.Linq;
using Ralbebex.Mobile.Ui.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Ui.Helpers;
using GARVEVEX.Foundation.Core.Extensions;
using System.Diagnostics.CodeAnalysis;
using Ralbebex.Mobile.Ui.Services;
using Ralbebex.Mobile.Routing.Model.Enums;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.ViewModels
{
	public partial class ItemListViewModel : ItemListBaseViewModel, IDelayedItemOpProcessor
	{
		private bool TryFindItem(string barcode, out Item item)
		{
			// The load-cart list is built once and cached; later scans reuse it until the field is
			// reset to null, so items changed afterwards are not picked up here.
			if (IsLoadCart && loadCartAvailableItems == null)
			{
				var lc = Resolver.Resolve<LoadCartUtil>();
				// Only pending items from stops suitable for the cart group are candidates, so
				// scanning a completed item finds nothing.
				var items = Route.ServicedTrip.Stops.Where(s => lc.IsSuitableForCartGroup(s)).SelectMany(s => s.Items).Where(i => i.Status.IsPending());
				loadCartAvailableItems = items.Select(i => ItemTierModelFactory.Create(i, Container, Config, null)).ToList();
			}

			// The first matching model wins when more than one item matches the same barcode.
			item = loadCartAvailableItems.FirstOrDefault(lcai => lcai.Match(barcode))?.Item;
			return item != null;
		}

		/// <summary>
		/// Do not take out "IsLoadCart" below. The result will be that we will
		/// scan items for different lists once we have scanned a single item from one list, which is not 
		/// an expected behavior.
		/// </summary>
		private bool IsScannedForCurrentCustomer(string customerNumber)
		{
			// In load-cart mode any stop in the cart group counts as the current customer, not
			// only the selected stop.
			if (IsLoadCart) return Resolver.Resolve<LoadCartUtil>().LoadCartGroup.Any(s=> s.MatchCustomerCode(customerNumber));
			else return Route.SelectedStop.MatchCustomerCode(customerNumber);
		}

		[ExcludeFromCodeCoverage]
		public void OnCustomerNumberScanned(string scanValue, bool isScanned, IItemView page)
		{
			// The row matching the scan; else, in load-cart mode, the matching item of the cart
			// group's stops; else the scan is reported as not found.
			ItemTierModel GetFromScannedDataItem(string value, IItemView view) =>
				UnfilteredItems.OfType<ItemTierModel>().FirstOrDefault(i => i.Match(value));
			ItemTierModel GetScannedDataItem(ItemTierModel model, string value, bool scanned, IItemView view) =>
				IsLoadCart && TryFindItem(value, out var item) ? ItemTierModelFactory.Create(item, Container, Config, null) : model;
			Task DataScannedDataItem(string value, IItemView view)
			{
				ItemScanNotFound(value, isScanned);
				return Task.CompletedTask;
			}

			var itModel = GetFromScannedDataItem(scanValue, page);

			async Task onProcess(ItemTierModel itModel)
			{
				if (PromptForFilterChange(itModel, page)) return;

				await OnItemScanned(itModel, scanValue, false, page.WaitForItemCompletion());

				// Ensure the item is visible
				if (Items.GetById(itModel.TierId) != null)
				{
					if (isScanned)
						page.ScrollToAndSelectItem(itModel, false);
				}
			}

			if (itModel != null)
			{
				// Processing runs without being awaited, so this method returns before the item is
				// recorded.
				_ = onProcess(itModel);
				return;
			}
			else
			{
				// When the direct lookup finds nothing, a second lookup is tried before falling
				// back to handling the value as scanned data.
				itModel = GetScannedDataItem(itModel, scanValue, isScanned, page);
				if (itModel == null)
				{
					_ = DataScannedDataItem(scanValue, page);
					return;
				}
				else
				{
					_ = onProcess(itModel);
					return;
				}
			}
		}
	}
}
