/*
 * Shows one stop from the parent StopListViewModel, chosen in the constructor by tier id. The view
 * model forwards each of the parent's property changes under a "Parent." prefix so that bindings
 * through Parent refresh. Progress text and value start as copies of the parent's and then follow
 * AutoStatusTick events while this page is current. Cleanup removes the handler on the parent.
 */
using System;
using System.ComponentModel;
using GARVEVEX.Foundation.Core.Interfaces;
using Unity;
using Xamarin.Forms;
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Routing.Events;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Ui.Models;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class StopDetailViewModel : DetailViewModelBase<StopTierModel>
    {
        private bool _ADRVisible;
        private string _progressBarText;
        private double _progress;

        public StopDetailViewModel(StopListViewModel parentViewModel, string tierId)
        {
            Parent = parentViewModel;
            // SelectedStop, ProjectedDistance and GetComment all read from the model returned
            // here.
            SelectedModel = parentViewModel.SetSelectedStopByTierId(tierId);

            // The progress values are copied once; after that they change only through
            // OnAutoStatusTick, not when the parent's values change.
            Progress = parentViewModel.Progress;
            ProgressBarText = parentViewModel.ProgressBarText;

            // This subscription keeps the instance reachable from the parent until Cleanup removes
            // the handler.
            parentViewModel.PropertyChanged += ParentViewModel_PropertyChanged;
        }
        private void ParentViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Example: a parent change to InfoLabelsVisible is announced as
            // "Parent.InfoLabelsVisible"; this view model's own InfoLabelsVisible gets no separate
            // notification.
            OnPropertyChanged($"Parent.{e.PropertyName}");
        }

        #region properties
        public StopListViewModel Parent { get; }

        public bool CallPhoneVisible
        {
            get
            {
                // Shown only when telephony is available and the stop has a phone or mobile
                // number.
                return Container.Resolve<IPlatformService>().IsTelephonyAvailable &&
                    (!string.IsNullOrEmpty(SelectedStop.PhoneNumber) || !string.IsNullOrEmpty(SelectedStop.MobileNumber));
            }
        }

        public override bool TierStackVisible => !ADRVisible;

        public bool ADRVisible
        {
            get { return _ADRVisible; }
            // Both ADRVisible and TierStackVisible are announced, because the tier stack is shown
            // exactly when ADR is hidden.
            set { this.SetPropertyAndNotifyChanged(ref _ADRVisible, value, nameof(ADRVisible), nameof(TierStackVisible)); }
        }

        public bool InfoLabelsVisible
        {
            get { return Parent.InfoLabelsVisible; }
        }

        public string ProgressBarText
        {
            get
            {
                return _progressBarText;
            }
            set
            {
                _progressBarText = value;
                OnPropertyChanged(nameof(ProgressBarText));
            }
        }

        public double Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                _progress = value;
                OnPropertyChanged(nameof(Progress));
            }
        }
        #endregion properties

        #region events

        [SubscribesTo("AutoStatusTick", typeof(EventHandler<AutoStatusTickEventArgs>))]
        public void OnAutoStatusTick(object sender, AutoStatusTickEventArgs e)
        {
            // Ticks are ignored while another page is current, so the shown progress stays
            // unchanged until a tick arrives after returning.
            if (!IsCurrentPage)
                return;

            Progress = e.Progress;
            // e.Message is used as a localization format string, with RemainingTime as its
            // argument.
            ProgressBarText = Localization.Format(e.Message, e.RemainingTime);
        }

        #endregion

        public IRoute Route => Parent?.Route;
        public string ProjectedDistance => SelectedModel?.ProjectedDistance;
        public override Stop SelectedStop => SelectedModel.Stop;
        /// <summary>
        /// This view model shows a stop, so it never reports a selected job.
        /// </summary>
        public override Job SelectedJob => null;

        /// <summary>
        /// These colors and fonts are plain auto-properties, so changes made after binding are not
        /// announced.
        /// </summary>
        public Color BackgroundLow { get; set; }
        public Color TextLow { get; set; }
        public FontAttributes AttrLow { get; set; }

        public Color BackgroundHigh { get; set; }
        public Color TextHigh { get; set; }
        public FontAttributes AttrHigh { get; set; }

        public override string GetComment()
        {
            return SelectedStop?.Comment;
        }

        /// <summary>
        /// Call this when the view model is no longer used; otherwise the parent's event keeps it
        /// alive and keeps forwarding changes to it.
        /// </summary>
        internal void Cleanup()
        {
            if(Parent != null)
            {
                Parent.PropertyChanged -= ParentViewModel_PropertyChanged;
            }
        }
    }
}
