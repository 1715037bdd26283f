/*
 * Serves as the base for detail pages about a stop and a job. Derived classes supply the selected
 * stop and job, and TimeSpentAtStopUtil computes the page timer properties from that stop. The
 * generic subclass exposes the stored tier model as its own type.
 */
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Models;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public abstract class DetailViewModelBase : MlxViewModel
    {
        public abstract Stop SelectedStop { get; }

        public abstract Job SelectedJob { get; }

        public SwipeTierModelBase GenericSelectedModel { get; protected set; }

        public override bool ShowTimerForPage => TimeSpentAtStopUtil.ShowTimeForStop(Config, SelectedStop);
        public override string CurrentTimeForPage => TimeSpentAtStopUtil.FormatStopTime(SelectedStop);
        public override bool UpdateTimeForPage => TimeSpentAtStopUtil.UpdateTimeForStop(SelectedStop);

        public abstract string GetComment();

        public virtual bool TierStackVisible => true;
    }

    public abstract class DetailViewModelBase<T> : DetailViewModelBase where T : SwipeTierModelBase
    {
        public T SelectedModel
        {
            // The model is read through an "as" cast, so a stored model of another type yields
            // null.
            get => GenericSelectedModel as T;
            protected set => GenericSelectedModel = value;
        }
    }
}
