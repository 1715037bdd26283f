/*
 * Tier model for one attached image. It holds the ImageServerMedia descriptor together with raw
 * image and thumbnail bytes, a saved flag and a remove command, and callers fill all of them.
 */
using Xamarin.Forms;

using Ralbebex.Mobile.Core.Models;

namespace Ralbebex.Mobile.Ui.Dvir.Models
{
    public class DVSCImageViewModel : DvscTierModelBase
    {
        public DVSCImageViewModel()
        {
                                    
        }

        #region Data

        public ImageServerMedia ImageModel { get; set; }

        public override object DataObj
        {
            get { return ImageModel; }
        }

        /// <summary>
        /// ImageModel is read without a check, so it must be set before the tier id is requested.
        /// </summary>
        public override string TierId
        {
            get { return ImageModel.ImageId; }
        }
        public bool IsSaved { get; set; }

        public byte[] Image { get; set; }
        public byte[] Thumbnail { get; set; }

        #endregion

        #region Properties

        public string RemoveButtonImage
        {
            get { return "delete.png"; }
        }

        #endregion


        #region Actions

        public Command RemoveButtonCommand { get; set; }

        #endregion
    }
}
