/*
 * Edits the defect record of one inspection point: driver notes with a remaining-character notice,
 * plus up to three photos. GetSelectedInspectionPoint loads the stored notes and saved photos. The
 * camera command adds new photos, and each photo's remove command drops it again. OnSubmit writes
 * everything back through SaveChanges. A photo's IsSaved flag marks whether it already exists in
 * the media store. Saving skips photos already marked, removing deletes stored ones from the store
 * at once, and back-press counts unmarked ones as unsaved changes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Collections;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.UiControls.Utilities;
using Ralbebex.Mobile.Ui.Dvir.Models;
using Xamarin.Forms;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.UiControls.Interfaces;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Ralbebex.Mobile.Ui.Dvir.ViewModels
{
    public class DefectRecordViewModel : DefectRecordViewModelBase
    {
        /// <summary>
        /// Used for the remaining-character notice and exposed to the view through
        /// MaxDriverNotesLength.
        /// </summary>
        private const int MaxMemoLength = 500;

        /// <summary>
        /// Compared with Images.Count before a capture starts; at three images the camera shows an
        /// alert instead.
        /// </summary>
        public const int MaxPhotoCount = 3;

        protected ILoggerService Logger { get; } = new PrefixLoggerProxy("DVSC Defects");

        private ImageServerMediaUtil ImageUtil { get; } =
                Resolver.Resolve<ImageServerMediaUtil>();

        private string driverNotes = string.Empty;

        public bool IsImageCaptureEnabled { get; set; } = true;

        #region Constructor

        public DefectRecordViewModel(InspectionPoint inspectionPoint) 
                : base(inspectionPoint)
        {

        }

        #endregion

        #region Properties

        public int MaxDriverNotesLength => MaxMemoLength;

        public override string SubmitButtonText => Localization.GetString("Common_Save");

        public string DriverNotes
        {
            get => driverNotes;
            set
            {
                // Null is stored as empty so the notice's DriverNotes.Length and the back-press
                // comparison never see null; the notice is re-raised because it depends on this
                // value.
                driverNotes = value ?? string.Empty;
                OnPropertyChanged(nameof(DriverNotes));
                OnPropertyChanged(nameof(DriverNotesLimitNotice));
            }
        }

        /// <summary>
        /// Remaining count is the limit minus the current length: 120 typed characters give 380,
        /// passed along with 500.
        /// </summary>
        public string DriverNotesLimitNotice =>
                Localization.Format("DefectRecordView_LeftToTypeNoteCharacter",
                                    MaxDriverNotesLength - DriverNotes.Length,
                                    MaxDriverNotesLength);

        public string ImageListTitle => Localization.GetString("DefectRecordView_CaptureImageTitle");

        public string ImageListSubtitle => Localization.GetString("DefectRecordView_CaptureImageSubTitle");

        public string CameraImage => "CameraPlus.png";

        /// <summary>
        /// Each read builds a new Command that awaits the async camera handler.
        /// </summary>
        public Command CameraButtonCommand => new Command(async () => 
        {
            await OnCameraButtonClicked();
        });

        private CustomObservableCollection<DVSCImageViewModel> images =
            new CustomObservableCollection<DVSCImageViewModel>();

        public CustomObservableCollection<DVSCImageViewModel> Images
        {
            get => images;
            set
            {
                // Replacing the collection also re-raises ImageListHeight, which remove commands
                // rely on after they rebuild the list.
                images = value;
                OnPropertyChanged(nameof(Images));
                OnPropertyChanged(nameof(ImageListHeight));
            }
        }

        /// <summary>
        /// Three images give 3 * 55 = 165.
        /// </summary>
        public int ImageListHeight => Images.Count * 55;

        #endregion

        #region Overrides

        /// <summary>
        /// Loads notes and saved photos under a busy indicator; any exception is logged, and an
        /// alert is shown only after the indicator is cleared.
        /// </summary>
        public void GetSelectedInspectionPoint()
        {
            bool hasError = false;

            try
            {
                SetBusyEx(true, "DefectRecordView_NotesAndImageLoading");

                DriverNotes = InspectionPoint.DriverNoteRecord;
                LoadSavedDefectPhotos();
            }
            catch (Exception e)
            {
                hasError = true;
                Logger.Error(e, "Error getting selected assets");
            }
            finally
            {
                SetBusy(false);
                if (hasError)
                    AlertDialog.Alert("Alert_Title", "Alert_UnableToGetAssets");
            }
        }

        private void LoadSavedDefectPhotos()
        {
            // A null result adds nothing; the lookup key is the inspection point Id that new
            // photos get as OwnerId.
            var savedPhotos = MediaDBService.GetImageServerMediaById(InspectionPoint.Id);

            if (savedPhotos != null)
            {
                var savedDefectPhotos = savedPhotos
                    .Select(model =>
                    {
                        var vm = new DVSCImageViewModel();
                        vm.ImageModel = model;
                        vm.Image = model.Content;
                        vm.Thumbnail = ImageUtil.GetThumbFromImageBytes(model.Content, false);
                        // Marked saved so SaveDefectPhotos skips it and its remove command deletes
                        // it from the media store.
                        vm.IsSaved = true;
                        vm.RemoveButtonCommand = CreateRemoveCommand(vm);
                        return vm;
                    });

                Logger.Information($"Retrieved {savedPhotos.Count()} defect images for {InspectionPoint.Name}");
                Images.AddRange(savedDefectPhotos);
                // Images.AddRange does not go through the Images setter, so the height
                // notification is raised here.
                OnPropertyChanged(nameof(ImageListHeight));
            }
        }

        public bool OnNavigationBackPressed()
        {
            // Stored notes are coerced to empty to match the DriverNotes setter; any photo not yet
            // saved also counts as a change.
            if ((InspectionPoint.DriverNoteRecord ?? string.Empty) != DriverNotes
                || Images.Any(model => model.IsSaved == false))
            {
                new YesNoDialog
                {
                    Title = "DefectRecordView_UnSavedChangesTitle",
                    Message = "DefectRecordView_UnSavedChangesMessage",
                    OnYes = () => Navigation.RemoveCurrentPage()
                }.Show();
                // Returning true means the back press was handled by the dialog: Yes leaves the
                // page, otherwise the page stays.
                return true;
            }
            else
                return false;
        }

        protected override void OnSubmit(object parameter)
        {
            // On failure the page stays and a confirmation dialog offers the base submit behaviour
            // on OK; on success the page is closed.
            if (!SaveChanges())
            {
                Logger.Error($"Error saving defect record. DriverNotes: {DriverNotes}");

                ConfirmationDialog confirmDialog = new ConfirmationDialog();
                confirmDialog.Message = "DefectRecord_ErrorSavingDefectRecord";
                confirmDialog.OnOk = () => base.OnSubmit(parameter);
                confirmDialog.Show();
            }
            else
                Navigation.RemoveCurrentPage();
        }

        private async Task OnCameraButtonClicked()
        {
            try
            {
                if (Images.Count < MaxPhotoCount)
                {
                    IsImageCaptureEnabled = false;

                    // Busy is only set when not already busy, while ResetBusy in finally runs on
                    // every path, including the limit alert.
                    if (!IsBusy)
                    {
                        SetBusyEx(true, "DefectRecordView_CapturingImageLoading");
                    }

                    IMediaFile photo = await ImageUtil.CaptureImageFileFromCamera();

                    // A cancelled capture or empty path adds no photo.
                    if (!string.IsNullOrEmpty(photo?.Path))
                    {
                        Logger.Information("Defect Image has been captured");
                        GeneratePhotoModel(photo.Path);
                    }

                    IsImageCaptureEnabled = true;
                }
                else
                {
                    new AlertDialog
                    {
                        Title = "DefectRecordView_ExcessImageMessageTitle",
                        Message = Localization.Format("DefectRecordView_ExcessImageMessage", MaxPhotoCount)
                    }.Show();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error capturing defect photo");
            }
            finally
            {
                ResetBusy();
            }
        }

        #endregion

        /// <summary>
        /// Builds an unsaved photo entry from a captured file; IsSaved is not set here, unlike
        /// photos loaded from the store.
        /// </summary>
        private void GeneratePhotoModel(string imagePath)
        {
            ImageUtil.GetImageAndThumbFromFile(imagePath, out byte[] image, out byte[] thumb, true);

            var imageModel = new ImageServerMedia(image);
            // Owner is the inspection point Id, the same key LoadSavedDefectPhotos queries by.
            imageModel.OwnerId = this.InspectionPoint.Id;
            imageModel.Priority = 4;

            var vm = new DVSCImageViewModel
            {
                ImageModel = imageModel,
                Image = image,
                Thumbnail = thumb
            };

            vm.RemoveButtonCommand = CreateRemoveCommand(vm);

            Images.Add(vm);
            OnPropertyChanged(nameof(ImageListHeight));
        }

        /// <summary>
        /// Removal of a stored photo hits the media store immediately rather than waiting for
        /// submit; unsaved photos are only dropped from the list.
        /// </summary>
        private Command CreateRemoveCommand(DVSCImageViewModel viewModel)
        {
            return new Command(() =>
            {
                if (viewModel.IsSaved)
                {
                    MediaDBService.DeleteMedia(viewModel.ImageModel);
                    Logger.Information("Successfully deleted a defect photo of " 
                                       + this.InspectionPoint.Name 
                                       + " from data storage ");
                }

                // Assigning a new filtered collection goes through the setter, raising both Images
                // and ImageListHeight.
                Images = new CustomObservableCollection<DVSCImageViewModel>(
                    Images.Where(i => i != viewModel));
            });
        }

        private bool SaveChanges()
        {
            InspectionPoint.DriverNoteRecord = DriverNotes;
            // Update returns a count; zero is treated as failure.
            int success = DatabaseService.Update(InspectionPoint);

            // The non-short-circuit & runs SaveDefectPhotos even when the update returned zero;
            // the result is true only if both succeed.
            var isSaved = success > 0 & SaveDefectPhotos();

            return isSaved;
        }

        /// <summary>
        /// Returns false on any exception, otherwise the result of SaveMedia.
        /// </summary>
        private bool SaveDefectPhotos()
        {
            var isSaved = false;

            try
            {
                Logger.Information("Saving defect photos for " + this.InspectionPoint.Name);

                // A deferred query over Images, evaluated again by ForEach below; no item is
                // marked saved before that, so both passes select the same photos.
                var toBeSaved = Images.Where(vm => !vm.IsSaved);
                var imageModels = toBeSaved.Select(vm => vm.ImageModel);
                
                isSaved = MediaDBService.SaveMedia(imageModels);

                // Mark view models as saved.
                if (isSaved)
                    toBeSaved.ForEach(vm => vm.IsSaved = true);
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Error in saving defect photos for {this.InspectionPoint.Name}");
                return false;
            }

            return isSaved;
        }
    }
}
