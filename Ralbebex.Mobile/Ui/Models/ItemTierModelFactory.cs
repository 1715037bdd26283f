/*
 * Picks the row model type for an item. Pallet surrogates are checked first, so they get a
 * PalletTierModel even in 2020 mode. Only the plain ItemTierModel branch receives the status text
 * converter.
 */
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Unity;

namespace Ralbebex.Mobile.Ui.Models
{
    public class ItemTierModelFactory
    {
        public static ItemTierModel Create(Item item, IUnityContainer container, IConfiguration config, SwipeTierModelBase.StatusTextConverterDelegate statusTextConverter = null)
        {
            if (item is PalletSurrogate)
                return new PalletTierModel(item);
            else if (config.Is2020Mode)
                return new T2020ItemTierModel(item);
            else
                return new ItemTierModel(item) { StatusTextConverter = statusTextConverter };
        }
    }
}
