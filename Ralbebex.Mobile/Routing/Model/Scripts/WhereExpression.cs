/*
 * Evaluates aggregate WHERE expressions, such as the sum of a property over the items that meet a
 * condition, against a stop or job on the current route. ProcessWhereExpr lowercases the text and
 * splits it into criteria, function name, property and trailing compare text. It then looks up the
 * owner id as a stop or a job. ConditionExpressionHelper selects the matching jobs or items, and
 * CalculatePropertySum totals the property through ExprPropertyExtractor. The WhereResult carries
 * the sum and the compare text; Value stays null when nothing matched or the expression was
 * rejected.
 */
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;

using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Unity;

namespace Ralbebex.Mobile.Routing.Model.Scripts
{
    public class WhereExpression
    {
        //Process expression such as: SUM(Items.WeightKg)
        private const string SUM = "sum";
        /// <summary>
        /// Only "sum" is recognized; ContainsFunction uses this list to spot a function call in
        /// text that has no valid WHERE.
        /// </summary>
        private readonly List<string> functionNames = new List<string>() { SUM };
        private static readonly Regex WHERE_REGEX = new Regex(@"(where)(\s*\((.*)\)\.(\w+)\((.*)\)(.*))?");
        
        /// <summary>
        /// Filled by Unity property injection, so instances must come from the container;
        /// ExprHelper and CalculatePropertySum both resolve from it.
        /// </summary>
        [Dependency]
        public IUnityContainer Container { get; set; }

        [Dependency]
        public ILoggerService Logger { get; set; }

        private ConditionExpressionHelper _exprHelper;
        /// <summary>
        /// Resolved on first use and reused for every later expression on this instance.
        /// </summary>
        private ConditionExpressionHelper ExprHelper
        {
            get
            {
                if (_exprHelper == null)
                {
                    _exprHelper = Container.Resolve<ConditionExpressionHelper>();
                }
                return _exprHelper;
            }
        }

        /// <summary>
        /// Returns null for empty input and for text with neither WHERE nor a function call. A
        /// malformed WHERE, a function without WHERE, or an unknown owner id gives a WhereResult
        /// whose Value is null. The owner id is tried as a stop first, then as a job.
        /// </summary>
        public WhereResult ProcessWhereExpr(string exp, string ownerId)
        {
            if (string.IsNullOrEmpty(exp))
            {
                return null;
            }

            // Because of this, the criteria, function name and property all reach the later steps
            // in lower case.
            var whereMatch = WHERE_REGEX.Match(exp.ToLower());
            if (!whereMatch.Success)
            {
                // "sum(" without a usable WHERE is logged as an error instead of being passed
                // over.
                if (ContainsFunction(exp))
                {
                    Logger.Error("Expr -- function can not be used with invalid WHERE statement: {0}", exp);
                    return new WhereResult();
                }

                return null;
            }

            if (whereMatch.Groups.Count < 6 || string.IsNullOrEmpty(whereMatch.Groups[1].Value))
            {
                Logger.Error("Expr -- invalid WHERE statement: {0}", exp);
                return new WhereResult();
            }

            //Break expression into 4 parts. Example: WHERE(Items[@Sequence='1'])[@COD='1'].SUM(@Value == '1.2')
            var route = Container.Resolve<IRoute>();
            Stop stop = EntityUtil.GetStop(route, ownerId);

            if (stop != null)
            {
                return ProcessWhereExprForStop(stop, whereMatch, exp);
            }
            else
            {
                Job job = EntityUtil.GetJob(route, ownerId);
                if (job != null)
                {
                    return ProcessWhereExprForJob(job, whereMatch, exp);
                }
            }

            Logger.Warning("Expr -- WHERE clause entity ID {0} not found for expression: {1}", ownerId, exp);
            return new WhereResult();
        }

        private WhereResult ProcessWhereExprForStop(Stop stop, Match match, string exp)
        {
            var result = new WhereResult();
            try
            {
                string whereCriteria, functionName, property;
                // False means a required part is missing; result then already holds the compare
                // text but no Value.
                if (!GetDataFromMatch(match, result, out whereCriteria, out functionName, out property, exp))
                {
                    return result;
                }

                //Find stop corresponding jobs & items
                List<EntityBase> entityList = FindStopMatches(stop, whereCriteria, property);
                ProcessFunctionExpr(entityList, result, functionName, property, exp);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Expr -- WHERE expression error: " + exp);
            }

            return result;
        }
        
        private WhereResult ProcessWhereExprForJob(Job job, Match match, string exp)
        {
            var result = new WhereResult();
            try
            {
                string whereCriteria, functionName, property;
                if (!GetDataFromMatch(match, result, out whereCriteria, out functionName, out property, exp))
                {
                    return result;
                }
           
                //Find job corresponding items
                List<EntityBase> entityList = FindJobMatches(job, whereCriteria, property);
                ProcessFunctionExpr(entityList, result, functionName, property, exp);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Expr -- WHERE expression error: " + exp);
            }

            return result;
        }

        /// <summary>
        /// Groups 3 to 5 are empty when the optional tail did not match, and the check below
        /// rejects that. A missing compare operator only warns, since the sum alone can still be
        /// produced.
        /// </summary>
        private bool GetDataFromMatch(Match match, WhereResult result, out string whereCriteria, out string functionName, out string property, string exp)
        {
            whereCriteria = match.Groups[3].Value;
            functionName = match.Groups[4].Value;
            property = match.Groups[5].Value;
            // Set before validation, so CompareOp is present even when this returns false.
            result.CompareOp = match.Groups.Count >= 7 ? match.Groups[6].Value : string.Empty;

            if (string.IsNullOrEmpty(property) || string.IsNullOrEmpty(whereCriteria))
            {
                Logger.Error("Expr -- missing parameter in expression: {0}", exp);
                return false;
            }
            if (string.IsNullOrEmpty(result.CompareOp))
            {
                Logger.Warning("Expr -- missing compare operation in expression: {0}", exp);
            }

            return true;
        }

        public void ProcessFunctionExpr(List<EntityBase> entityList, WhereResult result, string functionName, string property, string exp)
        {
            if (entityList == null || !entityList.Any())
            {
                return;
            }

            //Remove the @ sign for all properties in expression...
            property = property.TrimStart('@');

            // The name arrives lowercased from the regex match, so "SUM" in the source text
            // matches here.
            if (functionName != null && (functionName == SUM))
            {
                result.Value = CalculatePropertySum(entityList, property);
            }
            else
            {
                Logger.Error("Expr -- unsupported condition expression function name '{0}' in expression: {1}", functionName, exp);
            }
        }

        /// <summary>
        /// Null when the stop has no jobs or the criteria are empty; otherwise the lowercased
        /// criteria are applied to the stop's jobs and items.
        /// </summary>
        public List<EntityBase> FindStopMatches(Stop stop, string whereCriteria, string property)
        {
            if (stop == null || !stop.HasJobs)
            {
                return null;
            }
            if (!string.IsNullOrEmpty(whereCriteria))
            {
                var where = whereCriteria.ToLower();
                return FindStopEntities(stop, where, property);
            }
            return null;
        }
        
        /// <summary>
        /// Null when the job has no items or the criteria are empty; otherwise only the job's items
        /// are searched.
        /// </summary>
        public List<EntityBase> FindJobMatches(Job job, string whereCriteria, string property)
        {
            if (job == null || !job.HasItems)
            {
                return null;
            }
            if (!string.IsNullOrEmpty(whereCriteria))
            {
                var where = whereCriteria.ToLower();
                return FindJobEntities(job, where, property);
            }
            return null;
        }
        
        /// <summary>
        /// ExprType decides from the property whether jobs, items or both are collected. Criteria
        /// of exactly "true" take all of them without parsing conditions. Otherwise the conditions
        /// are parsed once and reused for every job and item. An empty result becomes null.
        /// </summary>
        private List<EntityBase> FindStopEntities(Stop stop, string where, string property)
        {
            var list = new List<EntityBase>();

            if (stop.HasJobs)
            {
                var typeInfo = new ExprType(property);
                bool isTrue = where.Trim() == "true";
                var conditions = isTrue ? null : this.ExprHelper.GetConditions(where);
                foreach (var job in stop.Jobs)
                {
                    if (typeInfo.IsJob)
                    {
                        if (isTrue || this.ExprHelper.ProcessConditionExprForJob(job, conditions))
                        {
                            list.Add(job);
                        }
                    }

                    if (typeInfo.IsItem && job.HasItems)
                    {
                        foreach (var item in job.Items)
                        {
                            if (isTrue || this.ExprHelper.ProcessConditionExprForItem(item, conditions))
                            {
                                list.Add(item);
                            }
                        }
                    }
                }
            }

            return list.Any() ? list : null;
        }

        /// <summary>
        /// Collects items only, whatever ExprType says about jobs; criteria "true" take every item,
        /// and an empty result becomes null.
        /// </summary>
        private List<EntityBase> FindJobEntities(Job job, string where, string property)
        {
            var list = new List<EntityBase>();

            if (job.HasItems)
            {
                var typeInfo = new ExprType(property);
                bool isTrue = where.Trim() == "true";
                var conditions = isTrue ? null : this.ExprHelper.GetConditions(where);
                {
                    if (typeInfo.IsItem)
                    {
                        foreach (var item in job.Items)
                        {
                            if (isTrue || this.ExprHelper.ProcessConditionExprForItem(item, conditions))
                            {
                                list.Add(item);
                            }
                        }
                    }
                }
            }

            return list.Any() ? list : null;
        }

        /// <summary>
        /// Each entity goes to both getters, and the failed cast hands one of them null; both
        /// results are added. Decimal keeps totals such as 1.2 + 3.4 = 4.6 exact.
        /// </summary>
        private decimal CalculatePropertySum(List<EntityBase> entityList, string property)
        {
            var extractor = Container.Resolve<ExprPropertyExtractor>();
            var val = 0.0m;

            foreach (var entity in entityList)
            {
                val += extractor.GetDecimalValueFromItem((entity as Item), property);
                val += extractor.GetDecimalValueFromJob((entity as Job), property);
            }
            
            return val;
        }

        /// <summary>
        /// Looks for "sum(" anywhere in the lowercased text, so "SUM (" with a space is not treated
        /// as a function.
        /// </summary>
        private bool ContainsFunction(string expr)
        {
            expr = expr.ToLower();
            return functionNames.Any(f => expr.Contains(f + "("));
        }
    }

    /// <summary>
    /// Value is the computed sum, or null when none was produced. CompareOp is the raw text after
    /// the function call, leading spaces included, for example " &gt; 10".
    /// </summary>
    public class WhereResult
    {
        public decimal? Value { get; set; }
        public string CompareOp { get; set; }
    }
}
