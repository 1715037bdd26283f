/*
 * Bindable row model for one asset that wraps an InspectionForm through AssetModelBase. It only
 * holds flags, image names and commands for deleting the asset and moving it up or down, and
 * callers assign them.
 */
using Xamarin.Forms;

using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Dvir.Interfaces;

namespace Ralbebex.Mobile.Ui.Dvir.Models
{
    public class AssetModel : AssetModelBase
    {
        public AssetModel(InspectionForm inspectionForm)
            : base(inspectionForm)
        {
            
        }

        #region Properties

        public bool IsDownEnabled { get; set; } = true;
        public bool IsUpEnabled { get; set; } = true;

        public string DeleteAssetImage { get; set; }
        public Command<string> DeleteAssetCommand { get; set; }

        /// <summary>
        /// This flag is kept apart from IsUpEnabled and IsDownEnabled. It defaults to false while
        /// those two default to true, and nothing here links the three.
        /// </summary>
        public bool IsUpDownEnabled { get; set; }

        public string UpImage { get; set; }
        public string DownImage { get; set; }

        public Command MoveUpCommand { get; set; }
        public Command MoveDownCommand { get; set; }
        #endregion
    }
}
