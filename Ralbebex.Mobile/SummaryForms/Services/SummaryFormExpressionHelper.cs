/*
 * Evaluates summary-form expressions against a route entity (a Route, Stop, Job or Item) and
 * returns the result as text. EvaluateExpression sends "=sum(...)" and "=count(...)" to Sum and
 * Count. These walk down the route, stop, job and item levels through the GetSumCountFrom*
 * methods, filter each entity with ConditionHelper, and collect either extracted property values
 * or one marker per match. EvaluateFieldData reads stored field-data answers instead: it picks the
 * entity named by the scope prefix, looks the form up by name and comma-joins the requested
 * field's values, searching follow-up fields when needed.
 */
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Persistence.FieldData.Entities;
using Unity;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Scripts;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Ralbebex.Mobile.SummaryForms.Services
{
    /// <summary>
    /// Its collaborators are filled by Unity property injection, so the helper must be resolved
    /// from the container, or have every property set, before any method runs.
    /// </summary>
    public class SummaryFormExpressionHelper
    {
        [Dependency]
        public PropertyExtractor Extractor { get; set; }
        [Dependency]
        public ConditionExpressionHelper ConditionHelper { get; set; }
        [Dependency]
        public IDatabaseService DbService { get; set; }
        [Dependency]
        public ILoggerService Logger { get; set; }
        [Dependency]
        public IUnityContainer Container { get; set; }
        public string EvaluateExpression(object routeEntity, string expression, RouteLevel level)
        {
            if (routeEntity == null || string.IsNullOrEmpty(expression))
                return string.Empty;

            if (expression.ToLower().StartsWith("=sum"))
                return Sum(routeEntity, expression.Substring(5).TrimStart('(').TrimEnd(')'), level);
            else if (expression.ToLower().StartsWith("=count"))
                return Count(routeEntity, expression.Substring(6).TrimStart('(').TrimEnd(')'), level);

            Logger.Information("SF - unsupported function");
            return string.Empty;
        }
        /// <summary>
        /// Counts matching entities, not values: each match adds one "x" marker, and the list
        /// length is returned. Unlike Sum, the first ';' part is kept in the condition list as well
        /// as being passed as the target path.
        /// </summary>
        public string Count(object routeEntity, string expression, RouteLevel level)
        {
            var conditions = expression.ToLower().Split(';').ToList();
            if (conditions.Count < 1)
                return string.Empty;

            var data = new List<string>();
            var first = conditions.First().ToLower();

            // Dropping the leading character, normally '@', is what lets the level checks below
            // compare against "stop", "job" and "item" without it.
            expression = expression.Substring(1);

            switch (level)
            {
                case RouteLevel.RouteLevel:
                    if (expression.ToLower().StartsWith("stop") && routeEntity is Route)
                        data = GetSumCountFromRoute((Route)routeEntity, conditions, first, false);
                    break;
                case RouteLevel.StopLevel:
                    if (expression.ToLower().StartsWith("job") && routeEntity is Stop)
                        data = GetSumCountFromStop((Stop)routeEntity, conditions, first, false);
                    break;
                case RouteLevel.JobLevel:
                    if (expression.ToLower().StartsWith("item") && routeEntity is Job)
                        data = GetSumCountFromJob((Job)routeEntity, conditions, first, false);
                    break;
                case RouteLevel.ItemLevel:
                    if (expression.ToLower().StartsWith("item") && routeEntity is Item)
                        data = GetSumCountFromItem((Item)routeEntity, conditions, first, false);
                    break;
            }

            // When the level and entity type do not match, the list stays empty and the result is
            // "0".
            return data.Count.ToString();
        }
        /// <summary>
        /// The first ';' part, lowercased, is the value path, and the remaining parts are the
        /// conditions. At route level, values "2.5", "abc" and "3" from matching stops give "5.5",
        /// because "abc" fails the decimal check and is skipped.
        /// </summary>
        public string Sum(object routeEntity, string expression, RouteLevel level)
        {
            var conditions = expression.ToLower().Split(';').ToList();
            if (conditions.Count < 1)
                return string.Empty;

            var data = new List<string>();
            var first = conditions[0];
            conditions.RemoveAt(0);

            switch (level)
            {
                case RouteLevel.RouteLevel:
                    if (expression.ToLower().StartsWith("@stop") && routeEntity is Route)
                        data = GetSumCountFromRoute((Route)routeEntity, conditions, first, true);
                    break;
                case RouteLevel.StopLevel:
                    if (expression.ToLower().StartsWith("@job") && routeEntity is Stop)
                        data = GetSumCountFromStop((Stop)routeEntity, conditions, first, true);
                    break;
                case RouteLevel.JobLevel:
                    if (expression.ToLower().StartsWith("@item") && routeEntity is Job)
                        data = GetSumCountFromJob((Job)routeEntity, conditions, first, true);
                    break;
                case RouteLevel.ItemLevel:
                    if (expression.ToLower().StartsWith("@item") && routeEntity is Item)
                        data = GetSumCountFromItem((Item)routeEntity, conditions, first, true);
                    break;
            }
            decimal num;
            return data.Where(s => s.ToDecimal(out num)).Sum(s => s.ToDecimal(decimal.Zero)).ToString();
        }

        /// <summary>
        /// For a "?stop." path this descends into each stop that passes the conditions; for any
        /// other path it tests the route itself and contributes its extracted value, or "x" when
        /// counting. A route whose trip has no stops yields an empty list.
        /// </summary>
        private List<string> GetSumCountFromRoute(Route route, List<string> conditions, string expression, bool sum)
        {
            var data = new List<string>();
            if (route == null)
                return data;
            // Characters 1 to 5 are read past the leading '@', so the path must be at least six
            // characters long or Substring throws.
            if (expression.Substring(1, 5).ToLower() == "stop.")
            {
                if (route.ServicedTrip.HasStops)
                {
                    // This rewrites entries of the caller's list in place, so the same list object
                    // reaches every lower level and stays changed afterward.
                    for (int i = 0; i < conditions.Count; i++)
                        if (!string.IsNullOrEmpty(conditions[i]) && conditions[i].ToLower().Substring(1, 5) == "stop.")
                            conditions[i] = "@" + conditions[i].Substring(1);

                    expression = "@" + expression.Substring(1);

                    // ToList takes a snapshot of the matching stops before recursing. Each stop is
                    // then checked against the conditions again inside GetSumCountFromStop.
                    foreach (var stop in route.ServicedTrip.Stops.Where(s => ConditionHelper.DoesEntitySatisfyConditions(conditions, s)).ToList())
                        data.AddRange(GetSumCountFromStop(stop, conditions, expression, sum));
                }
                else
                    return data;
            }
            else if (ConditionHelper.DoesEntitySatisfyConditions(conditions, route))
                data.AddRange(sum ? new List<string> { Extractor.GetValueFromRoute(route, expression) } : new List<string> { "x" });
            return data;
        }

        /// <summary>
        /// Same pattern as the route level, one step lower: a "?job." path fans out to the stop's
        /// jobs, and any other path is read from the stop itself.
        /// </summary>
        private List<string> GetSumCountFromStop(Stop stop, List<string> conditions, string expression, bool sum)
        {
            var data = new List<string>();
            if (stop == null)
                return data;
            if (expression.Substring(1, 4).ToLower() == "job.")
            {
                if (stop.HasJobs)
                {
                    for (int i = 0; i < conditions.Count; i++)
                        if (!string.IsNullOrEmpty(conditions[i]) && conditions[i].ToLower().Substring(1, 4) == "job.")
                            conditions[i] = "@" + conditions[i].Substring(1);

                    expression = "@" + expression.Substring(1);

                    foreach (var job in stop.Jobs.Where(j => ConditionHelper.DoesEntitySatisfyConditions(conditions, j)).ToList())
                        data.AddRange(GetSumCountFromJob(job, conditions, expression, sum));
                }
                else
                    return data;
            }
            else if (ConditionHelper.DoesEntitySatisfyConditions(conditions, stop))
                data.AddRange(sum ? new List<string> { Extractor.GetValueFromStop(stop, expression) } : new List<string> { "x" });
            return data;
        }

        /// <summary>
        /// A "?item." path fans out to the job's items, and any other path is read from the job
        /// itself.
        /// </summary>
        private List<string> GetSumCountFromJob(Job job, List<string> conditions, string expression, bool sum)
        {
            var data = new List<string>();
            if (job == null)
                return data;
            if (expression.Substring(1, 5).ToLower() == "item.")
            {
                if (job.HasItems)
                {
                    for (int i = 0; i < conditions.Count; i++)
                        if (!string.IsNullOrEmpty(conditions[i]) && conditions[i].ToLower().Substring(1, 5) == "item.")
                            conditions[i] = "@" + conditions[i].Substring(1);

                    expression = "@" + expression.Substring(1);

                    foreach (var item in job.Items.Where(i => ConditionHelper.DoesEntitySatisfyConditions(conditions, i)).ToList())
                        data.AddRange(GetSumCountFromItem(item, conditions, expression, sum));
                }
                else
                    return data;
            }
            else if (ConditionHelper.DoesEntitySatisfyConditions(conditions, job))
                data.AddRange(sum ? new List<string> { Extractor.GetValueFromJob(job, expression) } : new List<string> { "x" });
            return data;
        }

        /// <summary>
        /// This is the lowest level: one entry for an item that passes the conditions, or none.
        /// </summary>
        private List<string> GetSumCountFromItem(Item item, List<string> conditions, string expression, bool sum)
        {
            var data = new List<string>();
            if (item == null || !ConditionHelper.DoesEntitySatisfyConditions(conditions, item))
                return data;
            return sum ? new List<string> { Extractor.GetValueFromItem(item, expression, false) } : new List<string> { "x" };
        }

        /// <summary>
        /// The expression is split on '#' into scope, form part and field id, and needs at least
        /// three parts. At each level, only scopes at that level or above are accepted; anything
        /// else returns empty. imageSignature reports whether the value came from a signature or
        /// image field.
        /// </summary>
        public string EvaluateFieldData(object routeEntity, string expression, RouteLevel level, out bool imageSignature)
        {
            imageSignature = false;

            var parameters = expression.Split('#').ToList();

            if (parameters.Count < 3) 
                return string.Empty;

            switch (level)
            {
                case RouteLevel.RouteLevel:
                    // The form name is the text before ".Field". After the split the part holds no
                    // '#', so IndexOf("#") is -1 and the length equals IndexOf(".Field"). For
                    // example, "@stop.FD#Delivery.Field#F12" gives form "Delivery" and field
                    // "F12". A part without ".Field" makes Substring throw.
                    if (parameters[0].ToLower().StartsWith("@route"))
                        return GetFDValue((EntityBase)routeEntity, parameters[1].Substring(0, parameters[1].IndexOf(".Field") - parameters[1].IndexOf("#") - 1), parameters[2], out imageSignature);
                    break;
                case RouteLevel.StopLevel:
                    if (parameters[0].ToLower().StartsWith("@route") || parameters[0].ToLower().StartsWith("@stop"))
                        return GetFDValue(GetScopeEntity(routeEntity, parameters[0]), parameters[1].Substring(0, parameters[1].IndexOf(".Field") - parameters[1].IndexOf("#") - 1), parameters[2], out imageSignature);
                    break;
                case RouteLevel.JobLevel:
                    if (parameters[0].ToLower().StartsWith("@route") || parameters[0].ToLower().StartsWith("@stop") || parameters[0].ToLower().StartsWith("@job"))
                        return GetFDValue(GetScopeEntity(routeEntity, parameters[0]), parameters[1].Substring(0, parameters[1].IndexOf(".Field") - parameters[1].IndexOf("#") - 1), parameters[2], out imageSignature);
                    break;
                case RouteLevel.ItemLevel:
                    if (parameters[0].ToLower().StartsWith("@route") || parameters[0].ToLower().StartsWith("@stop") || parameters[0].ToLower().StartsWith("@job") || parameters[0].ToLower().StartsWith("@item"))
                        return GetFDValue(GetScopeEntity(routeEntity, parameters[0]), parameters[1].Substring(0, parameters[1].IndexOf(".Field") - parameters[1].IndexOf("#") - 1), parameters[2], out imageSignature);
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// The entity that the scope names: the route, or the stop or job that the given entity
        /// belongs to; the given entity itself for its own level.
        /// </summary>
        private EntityBase GetScopeEntity(object routeEntity, string scope)
        {
            scope = scope.ToLower();
            // "@route" always resolves the current route from the container and ignores the given
            // entity.
            if (scope.StartsWith("@route"))
                return (EntityBase)Container.Resolve<IRoute>();
            if (scope.StartsWith("@stop"))
                return (routeEntity as Job)?.ParentStop ?? (routeEntity as Item)?.ParentStop ?? (EntityBase)routeEntity;
            if (scope.StartsWith("@job"))
                return (routeEntity as Item)?.ParentJob ?? (EntityBase)routeEntity;
            return (EntityBase)routeEntity;
        }

        /// <summary>
        /// Only the first form with the given name is used. Its stored fields for this entity are
        /// searched for the field id, first at top level and then inside follow-up fields. If no
        /// form or no field is found, the result is empty.
        /// </summary>
        private string GetFDValue(EntityBase entity, string formName, string fieldId, out bool signaturePicture)
        {
            signaturePicture = false;

            // This query text is the same as DbQueries.SelectForm.
            var forms = DbService.Query<FieldDataForm>("select * from FD_Form where Name = ?", formName);

            if (!forms.Any())
                return string.Empty;

            var fields = Container.Resolve<IFieldDataSqlService>().GetFieldDataFields(forms.First().Id, entity.Id, true);

            var field = fields.FirstOrDefault(f => f.FieldId == fieldId);

            if (field != null)
                return GetValueFromField((FieldDataField)field, out signaturePicture);
            else
                return GetValueFromField(FindFieldInFups(fields.Cast<FieldDataField>(), fieldId), out signaturePicture);
        }

        /// <summary>
        /// This searches breadth-first: it collects every follow-up field hanging off a value whose
        /// follow-up has fields with values, looks for the id among them, and then recurses one
        /// nesting level deeper. It returns null once a level yields no such follow-ups.
        /// </summary>
        private FieldDataField FindFieldInFups(IEnumerable<FieldDataField> fields, string fieldId)
        {
            var fups = fields.Where(f => f.FieldValues.Any(v => v.FollowUpField != null)).SelectMany(f => f.FieldValues).ToList().Where(v => v.FollowUpField != null && v.FollowUpField.Fields != null && v.FollowUpField.Fields.Any(f => f.FieldValues != null && f.FieldValues.Any())).SelectMany(v => v.FollowUpField.Fields).ToList();

            if (!fups.Any())
                return null;

            var field = (FieldDataField)fups.FirstOrDefault(f => f.FieldId == fieldId);

            if (field != null)
                return field;
            else
                return FindFieldInFups(fups.Cast<FieldDataField>(), fieldId);
        }

        private string GetValueFromField(FieldDataField field, out bool imageSignature)
        {
            imageSignature = false;
            string retVal = string.Empty;

            if (field == null || !field.FieldValues.Any())
                return retVal;

            // The flag is set by field type alone, even when every value is later filtered out.
            if (field.IsType("signature") || field.IsType("image"))
                imageSignature = true;

            field.FieldValues.Where(v => !string.IsNullOrEmpty(v.Value) && v.Value != "<none>").ForEach(v => { retVal += v.Value + ","; });

            return retVal.TrimEnd(',');
        }
    }
}
