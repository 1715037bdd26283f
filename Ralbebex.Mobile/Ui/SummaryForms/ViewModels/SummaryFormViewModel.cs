/*
 * Builds the rows of a summary form for one route, stop, job or item, taken from the route
 * resolved from the container. The form level picks which entity the owner id must match, and the
 * form's UI elements are then walked in order. Fields become field view models filled from the
 * entity. Loops repeat their own elements once for each child stop, job or item whose condition
 * expression evaluates true for that child's id, and loops can nest inside loops. Every field with
 * non-empty text is placed either into the last line or into a new line in Lines, so the order of
 * Lines follows element order and entity order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Scripts;
using Ralbebex.Mobile.SummaryForms.Entities;
using Ralbebex.Mobile.SummaryForms.Interfaces;
using Ralbebex.Mobile.Ui.ViewModels;
using GARVEVEX.Foundation.Core.UnityExt;
using Unity;
using Unity.Resolution;

namespace Ralbebex.Mobile.Ui.SummaryForms.ViewModels
{
    /// <summary>
    /// Main ViewModel for Summary Form Views
    /// </summary>
    public class SummaryFormViewModel : MlxViewModel
    {
        #region Properties

        public ISummaryForm Form { get; set; }
        public string OwnerId { get; set; }
        public string FormId { get; set; }
        public Action SubmitAction { get; set; }
        public Action BackAction { get; set; }
        public bool IsFirst { get; set; }
        /// <summary>
        /// Property initializers run before the constructor body, so ConditionHelper is already
        /// resolved when the constructor's level methods evaluate loop conditions.
        /// </summary>
        public ISummaryFormsSqlService DbService { get; } = Resolver.Resolve<ISummaryFormsSqlService>();
        public ConditionExpressionHelper ConditionHelper { get; } = Resolver.Resolve<ConditionExpressionHelper>();

        /// <summary>
        /// Recomputed on every read from the selected stop of the route resolved at that moment, so
        /// it follows stop changes made after construction.
        /// </summary>
        public override string CurrentTimeForPage =>
            TimeSpentAtStopUtil.GetTimeForFD(Resolver.Resolve<IRoute>().SelectedStop, true);

        public override bool ShowTimerForPage => Config.DisplayTimeAtStop;

        /// <summary>
        /// Reads and writes go straight through to Form, so Form must be non-null whenever Name is
        /// used.
        /// </summary>
        public string Name
        {
            get => Form.Name;
            set => Form.Name = value;
        }

        public bool SubmitToNextForm { get; set; }
        /// <summary>
        /// Filled once by the constructor; each entry groups the field view models that share a
        /// line number and fit within the form's column count.
        /// </summary>
        public List<SummaryLineViewModel> Lines { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Builds every line in the constructor, so the resulting view model already holds its full
        /// content and no separate load call is needed.
        /// </summary>
        public SummaryFormViewModel(ISummaryForm sfForm, string ownerId)
        {
            OwnerId = ownerId;
            // Copied once; it does not track a different form assigned to Form later.
            FormId = sfForm.Id;
            Form = sfForm;
            // Created before the level dispatch because CreateField appends to it and reads its
            // last entry.
            Lines = new List<SummaryLineViewModel>();
            // A level outside the four cases adds no lines, so Lines stays empty.
            switch (sfForm.Level)
            {
                case RouteLevel.Route:
                    RouteLevelForm(ownerId, sfForm);
                    break;
                case RouteLevel.Stop:
                    StopLevelForm(ownerId, sfForm);
                    break;
                case RouteLevel.Job:
                    JobLevelForm(ownerId, sfForm);
                    break;
                case RouteLevel.Item:
                    ItemLevelForm(ownerId, sfForm);
                    break;
            }
        }

        #endregion

        #region Constructors Methods

        /// <summary>
        /// Runs only when the resolved route's id equals the owner id; a missing or different route
        /// leaves the form with no lines.
        /// </summary>
        private void RouteLevelForm(string routeId, ISummaryForm sfForm)
        {
            var route = Container.Resolve<IRoute>();
            if (route == null || route.Id != routeId)
            {
                return;
            }
            sfForm.UiElements.ForEach(element =>
            {
                if (element is ISummaryLoop)
                {
                    var loop = element as ISummaryLoop;
                    // A loop on Route level has no case here, so it adds nothing.
                    switch (loop.On)
                    {
                        case RouteLevel.Stop:
                            // Each stop's id is passed to the condition evaluator, and only stops
                            // that pass are repeated over; if none pass, the loop adds nothing.
                            var stpUi = route.ServicedTrip.Stops.
                                Where(s => ConditionHelper.EvaluateConditionExpression(loop.ConditionExpression, 
                                    s.Id)).ToList();
                            if (stpUi.Any())
                                StopLevelLoop(loop, stpUi);
                            break;
                        case RouteLevel.Job:
                            var jbUi = route.ServicedTrip.Stops.SelectMany(s => s.Jobs).
                                Where(j => ConditionHelper.EvaluateConditionExpression(loop.ConditionExpression, 
                                    j.Id)).ToList();
                            if (jbUi.Any())
                                JobLevelLoop(loop, jbUi);
                            break;
                        case RouteLevel.Item:
                            var itmUi = route.ServicedTrip.Stops.SelectMany(s => s.Jobs).
                                SelectMany(j => j.Items).Where(i => ConditionHelper.EvaluateConditionExpression(
                                    loop.ConditionExpression, i.Id)).ToList();
                            if (itmUi.Any())
                                ItemLevelLoop(loop, itmUi);
                            break;
                    }
                    // Inside the ForEach lambda this return acts as continue, so a loop element is
                    // never also handled as a field.
                    return;
                }
                if (element is ISummaryField)
                {
                    var field = element as ISummaryField;
                    // Route-level fields read their values from the route entity itself.
                    CreateField(field, (Route)route, RouteLevel.Route);
                }
            });
        }

        private void StopLevelForm(string stopId, ISummaryForm sfForm)
        {
            var route = Container.Resolve<IRoute>();
            // The guard makes sure the stop exists before First is called below, so First cannot
            // throw for a missing id.
            if (route == null || !route.ServicedTrip.HasStops || route.ServicedTrip.Stops.All(s => s.Id != stopId))
            {
                return;
            }

            var stop = route.ServicedTrip.Stops.First(s => s.Id == stopId);
            sfForm.UiElements.ForEach(element =>
            {
                if (element is ISummaryLoop)
                {
                    var loop = element as ISummaryLoop;
                    // Only Job and Item loops make sense beneath a stop; loops on Stop or Route
                    // are skipped.
                    switch (loop.On)
                    {
                        case RouteLevel.Job:
                            var jbUi = stop.Jobs.Where(j => ConditionHelper.EvaluateConditionExpression(
                                loop.ConditionExpression, j.Id)).ToList();
                            if (jbUi.Any())
                                JobLevelLoop(loop, jbUi);
                            break;
                        case RouteLevel.Item:
                            var itmUi = stop.Jobs.SelectMany(j => j.Items).Where(i => 
                                ConditionHelper.EvaluateConditionExpression(loop.ConditionExpression, 
                                    i.Id)).ToList();
                            if (itmUi.Any())
                                ItemLevelLoop(loop, itmUi);
                            break;
                    }
                    return;
                }
                if (element is ISummaryField)
                {
                    var field = element as ISummaryField;
                    CreateField(field, stop, RouteLevel.Stop);
                }
            });
        }

        private void JobLevelForm(string jobId, ISummaryForm sfForm)
        {
            var route = Container.Resolve<IRoute>();
            if (route == null || !route.ServicedTrip.HasStops ||
                route.ServicedTrip.Stops.SelectMany(s => s.Jobs).All(j => j.Id != jobId))
            {
                return;
            }

            // Search spans the jobs of all stops, and the first job with a matching id is used.
            var job = route.ServicedTrip.Stops.SelectMany(s => s.Jobs).First(s => s.Id == jobId);
            sfForm.UiElements.ForEach(element =>
            {
                if (element is ISummaryLoop)
                {
                    var loop = element as ISummaryLoop;
                    // Under a job only item loops apply; any other loop level is dropped without
                    // output.
                    if (loop.On != RouteLevel.Item)
                        return;
                        
                    var itmUi = job.Items.Where(i => ConditionHelper.EvaluateConditionExpression(
                        loop.ConditionExpression, i.Id)).ToList();
                    if (itmUi.Any())
                        ItemLevelLoop(loop, itmUi);
                    return;
                }
                if (element is ISummaryField)
                {
                    var field = element as ISummaryField;
                    CreateField(field, job, RouteLevel.Job);
                }
            });
        }

        private void ItemLevelForm(string itemId, ISummaryForm sfForm)
        {
            var route = Container.Resolve<IRoute>();
            if (route == null || !route.ServicedTrip.HasStops ||
                route.ServicedTrip.Stops.SelectMany(s => s.Jobs).
                    SelectMany(j => j.Items).All(i => i.Id != itemId))
            {
                return;
            }

            var item = route.ServicedTrip.Stops.SelectMany(s => s.Jobs).
                SelectMany(j => j.Items).First(s => s.Id == itemId);
            sfForm.UiElements.ForEach(element =>
            {
                // Item forms have no children to loop over, so any loop element is ignored and
                // only fields are built.
                if (!(element is ISummaryField))
                    return;
                var field = element as ISummaryField;
                CreateField(field, item, RouteLevel.Item);
            });
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Repeats the loop's elements for each stop, so each stop's fields and nested loops form
        /// one block before the next stop begins.
        /// </summary>
        private void StopLevelLoop(ISummaryLoop loop, List<Stop> stops)
        {
            if (loop == null || stops == null || !stops.Any())
                return;
            // Example: with stops A and B and a loop holding field F and a job loop J, the output
            // order is F(A), J over A's jobs, F(B), J over B's jobs.
            stops.ForEach(stop =>
            {
                loop.UiElements.ForEach(element =>
                {
                    if (element is ISummaryLoop)
                    {
                        var subLoop = element as ISummaryLoop;
                        // Nested loops look only at the current stop's jobs and items, not at the
                        // whole route.
                        switch (subLoop.On)
                        {
                            case RouteLevel.Job:
                                var jbLoop = stop.Jobs.Where(j => 
                                    ConditionHelper.EvaluateConditionExpression(subLoop.ConditionExpression, 
                                        j.Id)).ToList();
                                if (jbLoop.Any())
                                    JobLevelLoop(subLoop, jbLoop);
                                break;
                            case RouteLevel.Item:
                                var itmUi = stop.Jobs.SelectMany(j => j.Items).
                                    Where(i => ConditionHelper.EvaluateConditionExpression(
                                        subLoop.ConditionExpression, i.Id)).ToList();
                                if (itmUi.Any())
                                    ItemLevelLoop(subLoop, itmUi);
                                break;
                        }
                        return;
                    }
                    if (element is ISummaryField)
                    {
                        var field = element as ISummaryField;
                        CreateField(field, stop, RouteLevel.Stop);
                    }
                });
            });
        }

        private void JobLevelLoop(ISummaryLoop loop, List<Job> jobs)
        {
            if (loop == null || jobs == null || !jobs.Any())
                return;
            jobs.ForEach(job =>
            {
                loop.UiElements.ForEach(element =>
                    {
                        if (element is ISummaryLoop)
                        {
                            var subLoop = element as ISummaryLoop;
                            // Sub-loops inside a job loop are used only for items; other levels
                            // are skipped.
                            if (subLoop.On != RouteLevel.Item)
                                return;
                            var itmUi = job.Items.Where(i => ConditionHelper.EvaluateConditionExpression(
                                subLoop.ConditionExpression, i.Id)).ToList();
                            if (itmUi.Any())
                                ItemLevelLoop(subLoop, itmUi);
                            return;
                        }
                        if (element is ISummaryField)
                        {
                            var field = element as ISummaryField;
                            CreateField(field, job, RouteLevel.Job);
                        }
                    });
                });
        }

        private void ItemLevelLoop(ISummaryLoop loop, List<Item> items)
        {
            if (loop == null || items == null || !items.Any())
                return;
            // Leaf of the recursion: only fields are built for each item, and nested loops are
            // ignored.
            items.ForEach(item => loop.UiElements.ForEach(element =>
            {
                if (!(element is ISummaryField))
                    return;
                var field = element as ISummaryField;
                CreateField(field, item, RouteLevel.Item);
            }));
        }

        /// <summary>
        /// Resolves a field view model for this field and entity id, fills its value for the given
        /// level, then merges it into the last line or starts a new one.
        /// </summary>
        private void CreateField(ISummaryField field, GARVEVEX.Foundation.Core.Models.EntityBase entity, RouteLevel level)
        {
            var sfFieldVm = Container.Resolve<SummaryFieldViewModel>(
                new ParameterOverride("sfField", field), new ParameterOverride("ownerId", entity.Id));
            sfFieldVm.SetFieldValue(entity, level);
            // Fields whose text comes out empty are dropped entirely, so they take up no column
            // and start no line.
            if (string.IsNullOrEmpty(sfFieldVm.Text))
                return;
            if (Lines.Any() && Lines.Last().LineNumber == sfFieldVm.Line &&
                !sfFieldVm.ImageSignature && Lines.Last().IsColumnFree(sfFieldVm.Column))
                Lines.Last().FieldModels.Add(sfFieldVm);
            else
                Lines.Add(Container.Resolve<SummaryLineViewModel>(new ParameterOverride("sfField", sfFieldVm),
                    new ParameterOverride("maxColumns", Form.MaxColumns)));
        }

        /// <summary>
        /// Hook Android back button:
        /// - If current form is the first, then just exit back to normal flow
        /// - Otherwise, simulate back button being clicked and perform directly the back action
        /// </summary>
        public bool OnNavigationBack()
        {
            // The result comes straight from the field-data UI service; BackAction and IsFirst are
            // passed as they are, so the caller must set them before the back button can be
            // pressed.
            return Resolver.Resolve<IFieldDataUiService>().OnSummaryFormBackButtonPressed(BackAction, IsFirst);
        }

        #endregion
    }
}
