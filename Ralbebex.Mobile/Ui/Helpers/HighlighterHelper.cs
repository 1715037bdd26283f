/*
 * Sets the Highlighted flag on stops, jobs and items of the serviced trip by evaluating a
 * condition expression against each entity's id. UpdateHighlights picks the scope. If the
 * expression refers to stop, job or item fields, every entity of that kind in the trip is
 * evaluated and matches are passed up to the parents. Otherwise the caller's route level selects
 * the stops, the selected stop's jobs or the selected job's items, which the recursive
 * EvaluateList handles. UpdateHighlights stores the expression, trip and evaluator in properties
 * before EvaluateExpr reads them.
 */
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Extensions;
using Ralbebex.Mobile.Routing.Model.Scripts;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class HighlighterHelper
    {
        private ConditionExpressionHelper ExprHelper { get; set; }
        private string Expression { get; set; }
        private Trip Trip { get; set; }

        public void UpdateHighlights(string expression, RouteLevel level = RouteLevel.Unknown)
        {

            // A null or empty expression leaves every existing highlight flag as it was.
            if (!string.IsNullOrEmpty(expression))
            {
                this.Expression = expression;
                Trip = Resolver.Resolve<IRoute>().ServicedTrip;
                ExprHelper = Resolver.Resolve<ConditionExpressionHelper>();

                // The lowercase copy is used only for detecting references; the expression is
                // evaluated in its original case.
                var exprStr = expression.ToLower();

                // Stop references are checked before job and item references, so an expression
                // that mentions both stop and job fields takes only this branch.
                if (exprStr.Contains("@stop."))
                {
                    // Each stop's flag is overwritten, so a stop that no longer matches loses its
                    // highlight.
                    Trip.Stops.ForEach((p) => p.Highlighted = EvaluateExpr(p.Id));
                    return;
                }

                if (exprStr.Contains("@job."))
                {
                    Trip.Stops
                        .SelectMany(j => j.Jobs)
                        .ForEach((p) =>
                        {
                            p.Highlighted = EvaluateExpr(p.Id);
                            // The parent's flag is ORed, so a stop stays highlighted once any of
                            // its jobs has matched, whatever the order of the jobs.
                            p.ParentStop.Highlighted = p.ParentStop.Highlighted || EvaluateExpr(p.Id);

                        });
                    return;
                }

                if (exprStr.Contains("@item."))
                {
                    Trip.Stops
                        .SelectMany(s => s.Jobs.SelectMany(j => j.Items))
                        .ForEach((p) =>
                        {
                            p.Highlighted = EvaluateExpr(p.Id);
                            p.ParentJob.Highlighted = p.ParentJob.Highlighted || EvaluateExpr(p.Id);
                            p.ParentStop.Highlighted = p.ParentStop.Highlighted || EvaluateExpr(p.Id);
                        });
                    return;
                }


                // This is reached only when the expression names no entity. The default Unknown
                // level changes nothing.
                switch (level)
                {
                    case RouteLevel.Stop:
                        EvaluateList(Trip.Stops);
                        break;
                    case RouteLevel.Job:
                        EvaluateList(Trip.ParentRoute.SelectedStop?.Jobs);
                        break;
                    case RouteLevel.Item:
                        // With no selected job, the items of all jobs at the selected stop are
                        // evaluated. A missing stop gives null, which EvaluateList treats as
                        // empty.
                        if (Trip.ParentRoute.SelectedJob == null)
                        {
                            EvaluateList(Trip.ParentRoute.SelectedStop?.Jobs?.SelectMany(j => j.Items));
                        }
                        else
                        {
                            EvaluateList(Trip.ParentRoute.SelectedJob.Items);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        private bool EvaluateExpr(string id)
        {
            return ExprHelper.EvaluateConditionExpression(Expression, id);
        }

        /// <summary>
        /// This returns true if any entry matched. A stop or job is highlighted if it matches
        /// itself or any child matches, and a match on its own id skips its children. For children,
        /// breakAfterMatch stops at the first match. For example, with jobs J1 false, J2 true and
        /// J3, J3 is never evaluated and keeps its old flag.
        /// </summary>
        private bool EvaluateList(IEnumerable<RoutingEntity> list, bool breakAfterMatch = false)
        {
            if (list == null || !list.Any())
            {
                return false;
            }

            bool result = false;

            foreach (var item in list)
            {
                bool rowResult = false;

                if (item is Stop)
                {
                    (item as Stop).Highlighted = rowResult = EvaluateExpr(item.Id) || EvaluateList((item as Stop).Jobs, true);
                }
                else if (item is Job)
                {
                    (item as Job).Highlighted = rowResult = EvaluateExpr(item.Id) || EvaluateList((item as Job).Items, true);
                }
                else if (item is Item)
                {
                    (item as Item).Highlighted = rowResult = EvaluateExpr(item.Id);
                }

                result |= rowResult;

                if (breakAfterMatch && rowResult)
                {
                    break;
                }
            }

            return result;
        }
    }
}
