/*
 * Keeps the current inspection's signature in memory and in the inspection service. LoadData reads
 * any saved signature and passes it to AddSignature, which stores the bytes, sets the signed flags
 * and saves them to the record again. DiscardSignature deletes the stored signature through the
 * service.
 */
using System;
using System.IO;

namespace Ralbebex.Mobile.Ui.Dvir.ViewModels
{
    public class SignatureViewModel : DvscViewModel
    {
        public bool IsSigned { get; set; }
        /// <summary>
        /// Derived, so it has no setter; AddSignature raises its change notice alongside IsSigned.
        /// </summary>
        public bool NotSigned => !IsSigned;

        byte[] _signatureBytes;

        public Action AcceptUserSignature { get; set; }

        public void LoadData()
        {
            var image = InspectionService.GetUserSignatureMedia(CurrentInspectionRecord.Id);
            if (image != null && image.HasMedia)
            {
                AddSignature(image.Content);
            }
        }

        public void AddSignature(byte[] bytes)
        {
            // Null bytes are ignored, and the signed state stays as it was.
            if (bytes != null)
            {
                _signatureBytes = bytes;
                IsSigned = true;
                OnPropertyChanged("SignatureSource");
                OnPropertyChanged(nameof(IsSigned));
                OnPropertyChanged(nameof(NotSigned));
                InspectionService.AddCustomerSignature(bytes, CurrentInspectionRecord);
                Logger.Information("signature added");
            }
        }

        public void AcceptSignature()
        {
            Logger.Information("Customer signature accepted");
        }

        public void DiscardSignature()
        {
            InspectionService.DeleteSignature(CurrentInspectionRecord);
            Logger.Information("Customer signature discarded");
        }

        Stream GetSignatureStream()
        {
            return new MemoryStream(_signatureBytes);
        }        
    }
}
