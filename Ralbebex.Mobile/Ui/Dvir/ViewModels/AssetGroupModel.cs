/*
 * Holds one group of asset rows for a bound list, plus a flag that decides whether a separator is
 * shown.
 */
using Ralbebex.Mobile.Core.ViewModels;
using Ralbebex.Mobile.Ui.Dvir.Models;
using GARVEVEX.Foundation.Core.Collections;

namespace Ralbebex.Mobile.Ui.Dvir.ViewModels
{
    public class AssetGroupModel : XPropertyChangedBase
    {
        public bool IsSeperatorVisible { get; set; }

        CustomObservableCollection<AssetModel> assetModels = new CustomObservableCollection<AssetModel>();

        public CustomObservableCollection<AssetModel> AssetModels
        {
            get
            {
                return assetModels;
            }
            set
            {
                // Only replacing the whole collection raises this notice; setting the separator
                // flag raises none.
                assetModels = value;
                OnPropertyChanged(nameof(AssetModels));
            }
        }
    }
}
