/*
 * Manages the photos attached to one stop: it loads the stop's saved images, lets the user
 * capture, rename and remove them, and writes changes to the database only when the page is
 * submitted. Until then every edit stays in memory, with Photos holding what should remain,
 * PhotosToBeRemoved holding what to delete, and HasPendingChanges recording that something
 * changed. OnSubmit applies the deletions, then saves every remaining photo, clears the flag and
 * pops the page. OnDiscardChanges asks for confirmation before leaving only while that flag is
 * set, so any new edit path must set it for the prompt and the save to happen.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.FieldData.Services;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Views;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Ui.Dialogs;
using Unity;
using Xamarin.Forms;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Enums;
using GARVEVEX.Foundation.Core.Interfaces;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class PhotosViewModel : MlxViewModel
    {
        #region Properties

        public PhotosView Page { get; set; }
        public IList<Item> Items { get; }
        public Stop Stop { get; }
        /// <summary>
        /// Capture is allowed only while the count is strictly below the limit: with a limit of 5,
        /// four photos still allow one more, and the fifth blocks any further capture.
        /// </summary>
        public bool IsPhotoCountValid => Photos.Count < Config.MaxImagesPerStop;
        public IFieldDataSqlService DbService { get; } = Resolver.Resolve<IFieldDataSqlService>();

        /// <summary>
        /// Set by each change made through rename, removal or capture, and cleared only after a
        /// successful save in OnSubmit.
        /// </summary>
        public bool HasPendingChanges { get; set; }

        private ObservableCollection<FieldDataImageViewModel> _photos;

        public ObservableCollection<FieldDataImageViewModel> Photos
        {
            get => _photos;
            set
            {
                // Assigning the same instance returns early, so no change notification is raised
                // when nothing was replaced.
                if (ReferenceEquals(_photos, value))
                {
                    return;
                }

                _photos = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each read builds a new Command, and the photo to act on arrives as the command
        /// parameter.
        /// </summary>
        public Command RenameButtonCommand => new Command(OnRenameCaption);

        public string RenameButtonImage => ImageUtil.GetFileImageSource("FD_Sign", false);
        public Command RemoveButtonCommand => new Command(OnRemovePhoto);

        public string RemoveButtonImage => ImageUtil.GetFileImageSource("FD_Remove.png", false);
        public string TakePhotoButtonImage => ImageUtil.GetFileImageSource("FD_Camera.png", false);

        /// <summary>
        /// Runs TakePhoto from the button, and the command returns as soon as the capture first
        /// awaits.
        /// </summary>
        public Command TakePhotoButtonCommand => new Command(async (o) =>
        {
            await TakePhoto();
        });

        /// <summary>
        /// Photos the user removed are kept here until submit, so their database rows are deleted
        /// only then, and a removal that is later discarded leaves the database untouched.
        /// </summary>
        public IList<FieldDataImageViewModel> PhotosToBeRemoved { get; } =
            new List<FieldDataImageViewModel>();

        #endregion

        public PhotosViewModel(IList<Item> items)
        {
            Items = items;
            // Prefers the route's currently selected stop. When no route resolves or none is
            // selected, it falls back to the first item's parent stop, so Items must then hold at
            // least one item or First throws.
            Stop = Resolver.Resolve<IRoute>()?.SelectedStop ?? Items.First().ParentStop;
            // Starts from the photos already stored for this stop, and later captures append to
            // this collection.
            Photos = new ObservableCollection<FieldDataImageViewModel>(new FieldDataImageViewModel().GetInstancesForStop(Stop.Id));
        }

        private string GeneratePhotoCaption()
        {
            // A single item gives the caption its key, while several items fall back to the stop
            // name. The number is the photo's position after adding, so a stop named Dock with two
            // photos yields "Dock - 3".
            var caption = Items.Count() == 1 ? Items.First().ItemKey : Stop.StopName;

            return string.Format("{0} - {1}", caption, Photos.Count + 1);
        }

        protected void OnRenameCaption(object parameter)
        {
            if (!(parameter is FieldDataImageViewModel photo))
            {
                return;
            }

            var dialog = new InputDialog
            {
                Title = "Photos_EnterCaption",
                CancelText = "Common_Cancel",
                OkText = "Common_Confirm"
            };

            // Prefills the single input with the photo's current label and gives it focus.
            dialog.Options.Add(new InputDialog.Option(
                    "Photos_Caption", 0)
            { DefaultText = photo.Label, Focus = true });

            dialog.OnOk = new Action<List<string>>(texts =>
            {
                var result = texts.FirstOrDefault();
                // A blank or whitespace caption is rejected. The alert's OK reopens this same
                // rename dialog for the same photo, so the user is asked again until they enter
                // text or cancel.
                if (string.IsNullOrWhiteSpace(result))
                {
                    var alert = new AlertDialog
                    {
                        Message = "Photos_LabelInvalid"
                    };

                    alert.OnOk = () =>
                    {
                        OnRenameCaption(parameter);
                    };

                    alert.Show();
                    return;
                }

                // An unchanged caption leaves the pending flag alone, so opening and confirming
                // without edits does not cause a save or a discard prompt.
                if (result != photo.Label)
                {
                    photo.Label = result;
                    HasPendingChanges = true;
                }
            });

            dialog.Show();
        }

        protected void OnRemovePhoto(object parameter)
        {
            if (!(parameter is FieldDataImageViewModel photo))
            {
                return;
            }

            var dialog = new YesNoDialog
            {
                Title = "Photos_RemoveTitle",
                Message = "Photos_RemoveMessage",

                OnOk = () =>
                {
                    // Only on confirmation is the photo moved from Photos to PhotosToBeRemoved,
                    // and the database delete waits for OnSubmit.
                    PhotosToBeRemoved.Add(photo);
                    Photos.Remove(photo);
                    HasPendingChanges = true;
                }
            };
            dialog.Show();
        }

        public async System.Threading.Tasks.Task TakePhoto()
        {
            // At or above the limit the user gets an alert and the camera is never opened.
            if (!IsPhotoCountValid)
            {
                var dialog = new AlertDialog
                {
                    Message = "Photos_PhotoCountInvalid"
                };

                dialog.Show();
                return;
            }

            SetBusy(true);

            var FDUtil = Resolver.Resolve<FieldDataUtil>();
            var mediaFile = await FDUtil.GetImageFileFromCamera();
            // A null media file adds nothing, and only the busy state is cleared.
            if (mediaFile != null)
            {
                // Reads the captured file into full-size and thumbnail byte arrays, which stay in
                // the new view model until it is saved on submit.
                FDUtil.GetImageAndThumbFromFile(mediaFile.Path, out byte[] originalData, out byte[] thumbData, true);

                // The caption is generated before Add, so its number counts this photo too.
                var image = new FieldDataImageViewModel(Stop.Id, originalData, thumbData, GeneratePhotoCaption());
                Photos.Add(image);
                Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_CAPTURE_IMAGES);

                Logger.Information("Photos - photo added");
                HasPendingChanges = true;

                // Scrolls the page so the newly appended photo at the end of the list is shown.
                await Page?.ScrollToBottom(true);
            }

            SetBusy(false);
        }

        protected override void OnSubmit(object parameter)
        {
            // With no pending changes the page just closes without touching the database.
            if (HasPendingChanges)
            {
                try
                {
                   Logger.Information("Photos - Saving photos");
                    // Deletes run before saves; an exception stops the rest, keeps the pending
                    // flag, is logged and shown, and the page stays open.
                    PhotosToBeRemoved.ForEach(p => p.DeleteFromDb());
                    Photos.ForEach(p => p.SaveToDb());
                    // Cleared only after every delete and save has succeeded.
                    HasPendingChanges = false;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Photos - Exception while saving photos");
                    var alert = new AlertDialog
                    {
                        Message = ex.Message
                    };
                    alert.Show();
                    return;
                }
            }

            Navigation.PopAsync();
        }

        /// <summary>
        /// Always returns true, and navigation happens here. It happens at once when nothing is
        /// pending, or after the user confirms, in which case the in-memory edits are dropped
        /// unsaved.
        /// </summary>
        public bool OnDiscardChanges()
        {
            if (HasPendingChanges)
            {
                var dialog = new YesNoDialog
                {
                    Message = "Photos_CancelPrompt",
                    OnOk = () =>
                    {
                        Navigation.PopAsyncOnMainThread();
                    }
                };
                dialog.Show();
            }
            else
            {
                Navigation.PopAsyncOnMainThread();
            }

            return true;
        }
    }
}
