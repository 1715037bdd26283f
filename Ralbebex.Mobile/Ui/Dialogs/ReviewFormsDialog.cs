/*
 * Popup list of field-data forms for one route entity (item, job, stop or route), filled once in
 * the constructor. The constructor derives the route level and stop type from the entity's runtime
 * type. Initialize then adds options according to FDFormInstanceType: completed forms, finished
 * optional forms, or every optional form name for the level, labeled from any unfinished instance.
 * Each option carries an async action that opens the chosen form through FieldDataUtil at the
 * entity's level. Config and FDUtil are resolved again on each access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.Persistence.FieldData.Entities;
using Ralbebex.Mobile.Persistence.FieldData.Utils;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;

namespace Ralbebex.Mobile.Ui.Dialogs
{
    public class ReviewFormsDialog : PopupListDialog
    {
        protected IConfiguration Config { get { return Resolver.Resolve<IConfiguration>(); } }
        protected FieldDataUtil FDUtil { get { return Resolver.Resolve<FieldDataUtil>(); } }

        private EntityBase Entity { get; set; }
        private RouteLevel RouteLevel { get; set; }
        private StopTypes StopType { get; set; }

        public FDFormInstanceType FDFormInstanceType { get; set; }

        /// <summary>
        /// Uses the model's DataObj. Anything that is not an EntityBase arrives as null and takes
        /// the unrecognized-entity path.
        /// </summary>
        public ReviewFormsDialog( SwipeTierModelBase tmb, FDFormInstanceType formType = FDFormInstanceType.Undefined, bool finishedOnly = false)
            : this( tmb.DataObj as EntityBase, formType, finishedOnly )
        {
        }

        /// <summary>
        /// An item takes its stop type from its parent job, and a route uses StopTypes.Invalid. Any
        /// other entity, including null, is logged and leaves the list empty, because the early
        /// return skips Initialize.
        /// </summary>
        public ReviewFormsDialog(EntityBase eb, FDFormInstanceType formType = FDFormInstanceType.Undefined, bool finishedOnly = false)
        {
            Entity = eb;
            FDFormInstanceType = formType;

            Title = "FDReviewForm_Title";
            if (eb is Item)
            {
                RouteLevel = RouteLevel.Item;
                StopType = (eb as Item).ParentJob.JobType;
            }
            else if (eb is Job)
            {
                RouteLevel = RouteLevel.Job;
                StopType = (eb as Job).JobType;
            }
            else if (eb is Stop)
            {
                RouteLevel = RouteLevel.Stop;
                StopType = (eb as Stop).StopType;
            }
            else if (eb is Route)
            {
                RouteLevel = RouteLevel.Route;
                StopType = StopTypes.Invalid;
            }
            else
            {
                Logger.Error("ShowFormsDialog couldn't initialize Entity " + Entity, Array.Empty<object>());
                return;
            }

            Initialize(finishedOnly);

        }

        private List<FieldDataFormInstance> GetFormInstances(FDFormInstanceType formType, FormState formState)
        {
            return FDFormInstanceUtil.GetFormInstances(Entity, formType, formState);
        }

        private void Initialize(bool finishedOnly = false )
        {
            // Only Completed and Optional add options. Any other type, including the default
            // Undefined, leaves the list empty.
            switch (FDFormInstanceType)
            {
                // Completed sf
                case FDFormInstanceType.Completed:
                    // Each completed instance becomes an option labeled by FormattedOption, which
                    // opens that form with its recorded action and name.
                    FDFormInstanceUtil.GetFinishedInstances(Entity, FDFormInstanceType).ForEach(
                        f => AddRawOption( FDFormInstanceUtil.FormattedOption(f), 
                                        async () => await ShowFD(FDFormInstanceUtil.GetFormAction(f), FDFormInstanceUtil.GetFormName(f)) ));

                    break;

                // Optional forms
                case FDFormInstanceType.Optional:
                    if( finishedOnly )
                    {
                        Title = "FDReviewForm_FinishedOptionalTitle";
                        // Finished optional instances open their template in finished-only mode
                        // and pass the instance's owner id.
                        FDFormInstanceUtil.GetFinishedInstances(Entity, FDFormInstanceType).ForEach(
                            f => AddRawOption( FDFormInstanceUtil.FormattedOption(f, true),
                                               async () => await ShowFinishedOptionalFD( FDFormInstanceUtil.GetFormTemplate(f), finishedOnly, f?.OwnerDbId ) ));
                    }
                    else
                    {
                        // Drafts only affect the title, switching it to the created/edited
                        // variant.
                        bool hasDrafts = FDFormInstanceUtil.HasDrafts(Entity, FDFormInstanceType.Optional);

                        Title = SetOptionalFormMenuText(hasDrafts);

                        var formNames = FDUtil.GetOptionalFormNames(RouteLevel, StopType, Entity.Id);

                        var formInstances = GetFormInstances(FDFormInstanceType, FormState.NotFinished);

                        // Adds one option for each configured optional form name, labeled from the
                        // first unfinished instance of that name when one exists. Otherwise fi is
                        // null, the raw form name is the label, and a null owner id is passed.
                        formNames.ForEach(formName =>
                        {
                            var fi = formInstances.FirstOrDefault( f => f.FormName == formName );
                            string optName = fi?.FormattedOption() ?? formName;

                            AddRawOption(optName, async () => await ShowOptionalFD(formName, FDFormInstanceUtil.GetFormAction(fi), finishedOnly, fi?.OwnerDbId));
                        });
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the localized title for the current level, using the created/edited variant when
        /// drafts exist. An unrecognized level gives an empty string.
        /// </summary>
        private string SetOptionalFormMenuText( bool hasDrafts )
        {
            switch ( RouteLevel )
            {
                case RouteLevel.Item :
                    return Localization.Format( hasDrafts ? "ItemDetail_ItemOptionalFD_CreatedEdited" : "ItemDetail_ItemOptionalFD" );

                case RouteLevel.Job :
                    return Localization.Format( hasDrafts ? "JobDetail_JobOptionalFD_CreatedEdited" : "JobDetail_JobOptionalFD" );

                case RouteLevel.Stop :
                    return Localization.Format( hasDrafts ? "StopDetail_OptionalFD_CreatedEdited" : "StopDetail_OptionalFD" );

                case RouteLevel.Route :
                    return Localization.Format( hasDrafts ? "RouteDetail_OptionalFD_CreatedEdited" : "RouteDetail_OptionalFD" );

                default :
                    return String.Empty;
            }
        }

        /// <summary>
        /// A null or empty action becomes On_None. The item, job and stop calls pass an extra null
        /// argument that the route call does not take. For a level outside the four, the method
        /// returns null.
        /// </summary>
        private Task ShowOptionalFD(string formName, string action, bool finishedOnly, string originalObjDbId )
        {
            if( string.IsNullOrEmpty( action ) )
                action = "On_None";

            switch (RouteLevel)
            {
                case RouteLevel.Item:
                    return FDUtil.ShowItemOptionalFieldData(
                        formName,
                        Entity as Item,
                        action, null, finishedOnly, originalObjDbId);

                case RouteLevel.Job:
                    return FDUtil.ShowJobOptionalFieldData(
                        formName,
                        Entity as Job,
                        action, null, finishedOnly, originalObjDbId);

                case RouteLevel.Stop:
                    return FDUtil.ShowStopOptionalFieldData(
                        formName,
                        Entity as Stop,
                        action, null, finishedOnly, originalObjDbId);

                case RouteLevel.Route:
                    return FDUtil.ShowRouteOptionalFieldData(
                        formName,
                        Entity as Route,
                        action, finishedOnly, originalObjDbId);
            }

            return null;
        }

        /// <summary>
        /// Opens a finished optional form using the template's own name and action.
        /// </summary>
        private Task ShowFinishedOptionalFD( IFieldDataForm form, bool finishedOnly, string originalObjDbId = null)
        {
            return FDUtil.ShowFinishedOptionalForms(form, RouteLevel, Entity, form.Name, form.Action, null, finishedOnly, originalObjDbId);
        }

        /// <summary>
        /// Item, job and stop forms open read-only unless ShouldOpenAsEditable allows editing.
        /// Route forms are never forced read-only. An unknown level returns null.
        /// </summary>
        private Task ShowFD( string formAction, string formName)
        {
            if (RouteLevel == RouteLevel.Item)
            {
                var item = Entity as Item;
                bool forceROForm = !ShouldOpenAsEditable(formAction);
                return FDUtil.ShowItemFD(item, formAction, null, null, false, forceROForm, formName, true);
            }

            if (RouteLevel == RouteLevel.Job)
            {
                var job = Entity as Job;
                bool forceROForm = !ShouldOpenAsEditable(formAction);
                return FDUtil.ShowJobFD(job, formAction, null, null, forceROForm, false, formName);
            }

            if (RouteLevel == RouteLevel.Stop)
            {
                var stop = Entity as Stop;
                bool forceROForm = !ShouldOpenAsEditable(formAction);
                return FDUtil.ShowStopFD(stop, formAction, null, null, forceROForm, formName);
            }

            if (RouteLevel == RouteLevel.Route)
            {
                var route = Entity as Route;
                bool forceROForm = false;
                return FDUtil.ShowRouteFD(route, formAction, null,  null, null, forceROForm, formName);
            }

            return null;
        }

        /// <summary>
        /// Editing requires draft mode. Completion actions allow it only while a stop, job or item
        /// has no final status. Begin actions allow it only for a job, when begin is required and
        /// the begin message has not been sent. Any other action, a null action or a route entity
        /// gives false.
        /// </summary>
        private bool ShouldOpenAsEditable(string action)
        {
            if (!Config.FieldDataDraftMode)
            {
                return false;
            }

            if (action != null)
            {
                switch (action)
                {
                    case "On_Complete":
                    case "On_CompleteSF":
                    case "On_ManualComplete":
                    case "On_ManualCompleteSF":
                        switch (Entity)
                        {
                            case Stop stop:
                                return stop.HasFinalStatus == false;
                            case Job job:
                                return job.HasFinalStatus == false;
                            case Item item:
                                return item.HasFinalStatus == false;
                        }
                        break;

                    case "On_Begin":
                    case "On_BeginSF":
                        if ((Entity is Job job2) && JobUtil.BeginRequired())
                            return !job2.IsBeginMessageAlreadySent;
                        break;
                }
            }

            return false;
        }

    }
}
