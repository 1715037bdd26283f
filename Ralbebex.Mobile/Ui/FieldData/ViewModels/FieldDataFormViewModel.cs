/*
 * Wraps one IFieldDataForm entity for a form page. The constructor copies the ids and owner, then
 * builds the child FormFieldViewModels with this form as their parent. Name, Level and Action read
 * from and write to the entity, and they raise a change only when the value really changes. Level
 * and Action decide whether the stop timer is shown and whether it keeps running. DiscardData
 * clears the child values and deletes the saved form instances, while DiscardGeoData deletes
 * stored values for the similar stops.
 */
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.Persistence.FieldData.Utils;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Unity;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.FieldData.ViewModels
{
    [DebuggerDisplay("Name={Name}, Fields = {Fields.Count}")]
    public class FieldDataFormViewModel : FieldDataBaseViewModel
    {
        public Action ProcessSubmitButton;

        /// <summary>
        /// While this is true, IsSubmitEnabled returns false.
        /// </summary>
        public bool IsSubmitting = false;

        public FieldDataFormViewModel(IUnityContainer container, IFieldDataForm dbForm, object owner, string ownerId, StopTypes stopType)
        {
            Owner = owner;
            OwnerId = ownerId;
            DatabaseId = dbForm.Id;
            StopType = stopType;
            Data = dbForm;

            // This form is passed as the parent and the owner is passed through, so each child
            // field can reach both.
            Fields = FormFieldViewModel.CreateFields(dbForm.Fields, ownerId, this, owner);
        }

        public List<FormFieldViewModel> Fields { get; set; }

        public IFieldDataForm Data { get; private set; }

        /// <summary>
        /// Unity sets this after construction through property injection, so it is still null
        /// inside the constructor; the getters below read it with ?. for that reason.
        /// </summary>
        [Unity.Dependency]
        public IRoute Route { get; set; }

        public override bool ShowTimerForPage
        {
            get
            {
                bool showtimeForFD = TimeSpentAtStopUtil.ShowTimeForFD(Config, Route?.SelectedStop);

                // The timer appears only when the utility allows it for the selected stop and the
                // form is at one of the three stop-related levels.
                return  showtimeForFD && (Level == RouteLevel.Stop || Level == RouteLevel.FormStop || Level == RouteLevel.RouteFormStop);
            }
        }

        /// <summary>
        /// The second argument is true exactly when UpdateTimeForPage is false, that is for a
        /// completing or ending action or an empty one.
        /// </summary>
        public override string CurrentTimeForPage => TimeSpentAtStopUtil.GetTimeForFD(Route?.SelectedStop, !UpdateTimeForPage);

        /// <summary>
        /// Example: Action "Stop-Done", null or "" gives false, and any other non-empty action such
        /// as "On_Arrive" gives true.
        /// </summary>
        public override bool UpdateTimeForPage => Action != "On_Complete" && Action != "On_GeoComplete" && Action != "Stop-Done" && Action != "Stop-End" && !string.IsNullOrEmpty(Action);

        public bool SubmitToNextForm
        {
            get;
            set;
        }

        public override bool ScanIsVisible => ScanButtonIsVisible;
        public bool ScanButtonIsVisible { get; set; }

        /// <summary>
        /// All stops at the first field that fails, so the fields after it are not validated on
        /// that read; an empty Fields list counts as valid.
        /// </summary>
        public bool IsValid => Fields.All(f => f.Validate(false));

        public List<Routing.Model.Models.Stop> SimilarStops { get; set; }

        public void DiscardData()
        {
            // The in-memory values are cleared first, then the persisted instances matched by
            // Owner and this form's id are deleted.
            Fields.ForEach(f => f.DiscardValues());
            var formInstances = FDFormInstanceUtil.GetFormInstances(Owner, DatabaseId);
            FDFormInstanceUtil.DeleteFormInstances(formInstances);
        }

        public void DiscardGeoData()
        {
            // The method does nothing when there are no similar stops; setting the list to null
            // afterwards turns a second call into a no-op.
            if (SimilarStops != null && SimilarStops.Any())
            {
                var fdUiService = Container.Resolve<Ralbebex.Mobile.FieldData.Interfaces.IFieldDataUiService>();
                // This runs over the entity's fields, not the view-model Fields, and makes one
                // delete per field per stop, so 3 fields and 2 stops give 6 calls.
                Data.Fields.ForEach(f => SimilarStops.ForEach(s => fdUiService.DeleteFieldDataValues(f, s.Id)));
                SimilarStops = null;
            }
        }

        public bool IsSubmitEnabled()
        {
            return !IsSubmitting;
        }

        public string Name
        {
            get => this.Data.Name;
            set
            {
                if (value != this.Data.Name)
                {
                    this.Data.Name = value;
                    OnPropertyChanged();
                }
            }
        }

        public RouteLevel Level
        {
            get => this.Data.Level;
            set
            {
                if (value != this.Data.Level)
                {
                    this.Data.Level = value;
                    OnPropertyChanged();
                }
            }
        }

        public StopTypes StopType { get; private set; }

        public string Action
        {
            get => this.Data.Action;
            set
            {
                if (value != this.Data.Action)
                {
                    this.Data.Action = value;
                    OnPropertyChanged();
                }
            }
        }
    }
}
