/*
 * Builds the list of route templates a driver can choose from and stores the chosen ones as route
 * keys in the driver options. LoadData fills RouteSelections from
 * Config.RouteTemplates.RouteTemplate. When IsAddingRoute is true, it leaves out templates whose
 * key is already in the driver options' RouteTemplateKeys. AcceptSelections saves the chosen
 * templates and then hands navigation to RouteUtil together with RouteSubmitRequestEvent.
 * IsAddingRoute should be set before LoadData and SaveRouteSelections run, because both branch on
 * it: adding appends keys, and any other case replaces the stored list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Persistence.FieldData;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Ui.Core;
using Ralbebex.Mobile.Ui.Dvir.Helpers;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Views;
using Xamarin.Forms;
using Unity;
using Ralbebex.Mobile.Ui.Dialogs;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class RouteSelectViewModel : MlxViewModel
    {
        #region Architecture

        #region Constants

        #endregion

        #region Fields

        /// <summary>
        /// Replaced with a new list on each LoadData call and null before the first one.
        /// </summary>
        public List<SyncResponseRouteTemplate> RouteSelections;

        #endregion

        #region Properties and Indexers

        #region Public

        /// <summary>
        /// LoadData sets this, and the clamp there ensures it is at least 1 once LoadData returns.
        /// </summary>
        public int MaxSelectionCount { get; set; }

        [Unity.Dependency]
        public IDriverOptionsService DriverOptionsService { get; set; }

        [Unity.Dependency]
        public IEventUtil EventUtil { get; set; }

        /// <summary>
        /// Chooses between adding to the driver's existing route keys and replacing them. LoadData,
        /// SaveRouteSelections, AcceptSelections and CreateToolbarDialog all read it.
        /// </summary>
        public bool IsAddingRoute { get; set; }

        #endregion

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="RouteSelectViewModel"/> class.
        /// </summary>
        public RouteSelectViewModel()
        {
        }

        #endregion

        #region Events and Overrides

        #region Events

        /// <summary>
        /// Not raised here directly; AcceptSelections passes it to
        /// RouteUtil.GotoPostSelectRoutePage.
        /// </summary>
        [Publishes("RouteSubmitRequest")]
        public event EventHandler RouteSubmitRequestEvent;

        #endregion

        #region Overrides

        #endregion

        #endregion

        #region Delegates and Event Handlers

        #endregion

        #region Methods

        #region Public

        public void LoadData()
        {
            RouteSelections = new List<SyncResponseRouteTemplate>();

            List<SyncResponseRouteTemplate> routeTemplates = Config.RouteTemplates.RouteTemplate;
            if (routeTemplates != null)
            {
                // Stays null when not adding, or when GetDriverOptions returns null, so every
                // template passes the filter below.
                List<string> selectedTemplateKeys = null;

                if (this.IsAddingRoute)
                {
                    // get the vehicle's route templates to exclude from routes selection
                    selectedTemplateKeys = this.DriverOptionsService.GetDriverOptions()?.RouteTemplateKeys;
                }

                // filter templates on load to exclude ones already performing/configured
                foreach (var routeTemplate in routeTemplates)
                {
                    // Example: with stored keys ["A"], a template whose built key is "A" is
                    // skipped, and every other template is added in its source order.
                    if (selectedTemplateKeys == null || !selectedTemplateKeys.Contains(this.BuildRouteKey(routeTemplate)))
                    {
                        RouteSelections.Add(routeTemplate);
                    }
                }
            }

            MaxSelectionCount = int.MaxValue;

            // protect against 0 (NONE) selected; force 1
            if (this.MaxSelectionCount < 1)
            {
                this.MaxSelectionCount = 1;
            }
        }

        /// <summary>
        /// LoadData filtering and SaveRouteSelections storing both build keys here, so stored keys
        /// match the keys compared on the next load.
        /// </summary>
        protected string BuildRouteKey(SyncResponseRouteTemplate rt)
        {
            return this.DriverOptionsService.BuildRouteKey(rt.Key, rt.TransferSubOrgKey);
        }

        /// <summary>
        /// Saves first and navigates only after the driver options have been written.
        /// </summary>
        public void AcceptSelections(List<SyncResponseRouteTemplate> routeTemplates)
        {
            SaveRouteSelections(routeTemplates);

            RouteUtil ru = new RouteUtil(Container);
            ru.GotoPostSelectRoutePage(this, RouteSubmitRequestEvent, this.IsAddingRoute);
        }

        public void SaveRouteSelections(List<SyncResponseRouteTemplate> routeTemplates)
        {
            var driverOptions = DriverOptionsService.GetDriverOptions();

            // only initialize the selections if not adding
            if (!this.IsAddingRoute)
            {
                // Replaces any earlier selection. When adding, keys are appended to the existing
                // list instead, which relies on LoadData having filtered out templates already
                // stored.
                driverOptions.RouteTemplateKeys = new List<string>();
            }

            foreach (var routeTemplate in routeTemplates)
            {
                driverOptions.RouteTemplateKeys.Add(this.BuildRouteKey(routeTemplate));
            }

            // Persists once, after every key has been added.
            DriverOptionsService.SaveDriverOptions(driverOptions);
        }

        public PopupListDialog CreateToolbarDialog()
        {
            // Returns null when not adding, so callers must handle a missing dialog.
            if (this.IsAddingRoute)
            {
                var dialog = new PopupListDialog() { Title = "RouteSelect_OptionMenuTitle" };
                CurrentRoutesDialog.AddToolbarOption(dialog);
                return dialog;
            }
            return null;
        }

        #endregion

        #region Internal

        #endregion

        #region Protected

        #endregion

        #region Private

        #endregion

        #endregion

        #endregion
    }
}
