/*
 * Decides whether a route, stop, job or item satisfies a condition text.
 * EvaluateConditionExpression first replaces each actualtime token with a formatted current time
 * and then lets WhereExpression try the text. If that yields a result, CompareUtil checks its
 * numeric comparison; otherwise the text is split on ';' and every piece must hold for the entity
 * found by the owner id. Each piece is matched field by field with a level-specific regex, and
 * each comparison is reduced to True or False. The rebuilt string of booleans, operators and
 * parentheses is then evaluated by BoolEvalUtil.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Unity;

namespace Ralbebex.Mobile.Routing.Model.Scripts
{
    public class ConditionExpressionHelper
    {
        private const string GN_ENTITY      = "entity";
        private const string GN_FIELD       =  "field";

        private const string ACTUAL_TIME    = "actualtime";
        private static readonly string GROUP_MINUTES = "minutes";
        private static readonly string GROUP_HOURS = "hours";
        private static readonly string GROUP_OPERATOR = "operator";

        [Unity.Dependency]
        public Unity.IUnityContainer Container { get; set; }

        [Unity.Dependency]
        public ILocalizationService Localization { get; set; }

        [Unity.Dependency]
        public ILoggerService Logger { get; set; }

        private CompareUtil _compareUtil;
        /// <summary>
        /// Resolved from Container on first use so that its Logger gets injected; Container must be
        /// set by then.
        /// </summary>
        private CompareUtil CompareUtil
        {
            get
            {
                if (_compareUtil == null)
                {
                    _compareUtil = Container.Resolve<CompareUtil>();
                }

                return _compareUtil;
            }
        }

        private PropertyExtractor _propertyExtractor;
        /// <summary>
        /// Declared as PropertyExtractor but resolved as ExprPropertyExtractor, and cached after
        /// the first access.
        /// </summary>
        private PropertyExtractor PropertyExtractor
        {
            get
            {
                if(_propertyExtractor == null)
                {
                    _propertyExtractor = Container.Resolve<ExprPropertyExtractor>();
                }

                return _propertyExtractor;
            }
        }

        #region regular expressions
        /// <summary>
        /// One or more ".name" segments after the entity tag form the field path, followed by
        /// CompareUtil's operator and target pieces. The extra closing parenthesis here ends the
        /// field group opened in each pattern below.
        /// </summary>
        private static readonly string _commonExpr = @"((\.([a-zA-z0-9_#]+))+))\s*" + CompareUtil.OperatorGroup + CompareUtil.TargetGroup;
        private static readonly string _startExpr = @"(?<startParenth>(\)+|\(+)*)";

        private static readonly Regex _itemExpression = new Regex(_startExpr + @"(?<field>@(route|stop|job|item)" + _commonExpr, RegexOptions.None);
        private static readonly Regex _jobExpression = new Regex(_startExpr + @"(?<field>@(route|stop|job)" + _commonExpr, RegexOptions.None);
        private static readonly Regex _stopExpression = new Regex(_startExpr + @"(?<field>@(route|stop)" + _commonExpr, RegexOptions.None);
        private static readonly Regex _routeExpression = new Regex(_startExpr + @"(?<field>@(route)" + _commonExpr, RegexOptions.None);
        private static readonly Regex _ssoExpression = new Regex(_startExpr + @"(?<field>@(sso)" + _commonExpr, RegexOptions.None);
                
        /// <summary>
        /// Splits a target into wildcard characters, bracketed classes and plain runs for
        /// CreateRegexFromValue.
        /// </summary>
        private static readonly Regex _valueRegex = new Regex(@"([%_*])|(\[[^]]*\])|([^%_*[]+)");
        /// <summary>
        /// A field path ending in #date, #time or #datetime selects date comparison, and group 2
        /// holds that suffix.
        /// </summary>
        private static readonly Regex _dateTimeFieldRegex = new Regex(@"(.+)#(date|time|datetime)");

        /// <summary>
        /// Matches actualtime case-insensitively, with an optional sign and optional hours and
        /// minutes of up to two digits each. For example, "actualtime-2h15m" gives operator "-",
        /// hours "2" and minutes "15".
        /// </summary>
        private static readonly Regex _actualTime = new Regex($@"(?i){ACTUAL_TIME}((?<{GROUP_OPERATOR}>\+|\-)((?<{GROUP_HOURS}>[0-9]?\d)h)?((?<{GROUP_MINUTES}>[0-9]?\d)m)?)?");
        #endregion

        private bool ProcessWhereResult(WhereResult result, string exp)
        {
            // An empty CompareOp counts as a failed check, and CompareUtil is not consulted.
            return
                !string.IsNullOrEmpty(result.CompareOp) &&
                CompareUtil.CheckWhereResult(result, exp);
        }

        public bool EvaluateConditionExpression(string conditions, string ownerId)
        {
            // An empty condition text imposes no restriction, so the result is true.
            if (string.IsNullOrEmpty(conditions))
                return true;

            conditions = ReplaceActualTime(conditions);

            WhereResult result = ProcessWhereExpr(conditions, ownerId);
            if (result != null)
                return ProcessWhereResult(result, conditions);
            else
                return ProcessConditionExpr(conditions, ownerId);
        }

        public WhereResult ProcessWhereExpr(string conditions, string ownerId)
        {
            return Container.Resolve<WhereExpression>().ProcessWhereExpr(conditions, ownerId);
        }

        private bool ProcessConditionExpr(string expression, string ownerId)
        {
            bool isValid = false;

            if (string.IsNullOrEmpty(expression) == false)
            {
                object owner;

                RouteLevel level;
                // If the owner id resolves to nothing, isValid stays false. The level reports the
                // concrete type of owner, and the switch below casts by it.
                if ((owner = EntityUtil.GetOwnerById(Container.Resolve<IRoute>(), ownerId, out level)) != null)
                {
                    isValid = PropertyExtractor.SafeEvaluateExpression<bool>(expression, owner, () =>
                    {
                        // The expression is lowercased here; the '@stop.'-style filters and the
                        // lowercase regexes depend on that.
                        var organizedConditions = GetConditions(expression.ToLower());

                        bool isTheEntityMatchesAllConditions = false;

                        if (organizedConditions != null)
                        {
                            switch (level)
                            {
                                case RouteLevel.Route:
                                    isTheEntityMatchesAllConditions = ProcessConditionExprForRoute((Route)owner, organizedConditions);
                                    break;
                                case RouteLevel.Stop:
                                    isTheEntityMatchesAllConditions = ProcessConditionExprForStop((Stop)owner, organizedConditions);
                                    break;
                                case RouteLevel.Job:
                                    isTheEntityMatchesAllConditions = ProcessConditionExprForJob((Job)owner, organizedConditions);
                                    break;
                                case RouteLevel.Item:
                                    isTheEntityMatchesAllConditions = ProcessConditionExprForItem((Item)owner, organizedConditions);
                                    break;
                            }
                        }

                        return isTheEntityMatchesAllConditions;
                    });
                }
            }
            else
                isValid = true;

            return isValid;
        }
        
        internal bool ProcessConditionExprForRoute(IRoute route, List<string> conditionExprs)
        {
            if (conditionExprs == null)
                return true;

            conditionExprs.RemoveAll(s => s.Contains("@stop.") || s.Contains("@job.") || s.Contains("@item."));

            return DoesEntitySatisfyConditions(conditionExprs, (Route)route);
        }

        internal bool ProcessConditionExprForStop(Stop stop, List<string> conditionExprs)
        {
            if (conditionExprs == null)
                return true;

            conditionExprs.RemoveAll(s => s.Contains("@job.") || s.Contains("@item."));

            return DoesEntitySatisfyConditions(conditionExprs, stop);
        }

        internal bool ProcessConditionExprForJob(Job job, List<string> conditionExprs)
        {
            if (conditionExprs == null)
                return true;

            conditionExprs.RemoveAll(s => s.Contains("@item."));

            return DoesEntitySatisfyConditions(conditionExprs, job);
        }

        internal bool ProcessConditionExprForItem(Item item, List<string> conditionExprs)
        {
            if (conditionExprs == null)
                return true;

            return DoesEntitySatisfyConditions(conditionExprs, item);
        }

        /// <summary>
        /// Entry point for a single item: the text is lowercased and split, then run through the
        /// same SafeEvaluateExpression wrapper that ProcessConditionExpr uses.
        /// </summary>
        public bool ProcessConditionExprForItem(Item item, string conditionExpr)
        {
            return PropertyExtractor.SafeEvaluateExpression<bool>(conditionExpr, item, () =>
            {
                return ProcessConditionExprForItem(item, GetConditions(conditionExpr.ToLower()));
            });
        }

        /// <summary>
        /// Every piece must hold. The first false piece, an unmatched or empty piece, or any
        /// exception returns false, while an empty or null list returns true.
        /// </summary>
        public bool DoesEntitySatisfyConditions(List<string> conditions, object entity)
        {
            if (conditions == null || !conditions.Any())
                return true;

            try
            {
                foreach (var condition in conditions)
                {
                    StringBuilder evaluateExpression = new StringBuilder();
                    string lowerCondition = condition.ToLower();

                    // The pattern is chosen by runtime type, and anything that is not a Route,
                    // Stop or Job uses the item pattern.
                    MatchCollection match =
                        entity is Route ?
                            _routeExpression.Matches(lowerCondition) :
                        entity is Stop ?
                            _stopExpression.Matches(lowerCondition) :
                        entity is Job ?
                            _jobExpression.Matches(lowerCondition) :
                            _itemExpression.Matches(lowerCondition);

                    if (match.Count > 0)
                    {
                        for (int i = 0; i < match.Count; i++)
                        {
                            Match matchConditions = match[i];
                            if (matchConditions.Groups.Count > 9) // Might have 12 Groups
                            {
                                // The patterns define no group named entity, so that lookup adds
                                // an empty string and fieldPath is the matched field text, such as
                                // "@stop.name".
                                string fieldPath = matchConditions.Groups[GN_ENTITY].Value + matchConditions.Groups[GN_FIELD].Value;
                                // The top-level '|$' in the patterns also produces an empty match
                                // at the end of the text. That match has no field, so the loop
                                // stops there. An empty piece, such as one after a trailing ';',
                                // produces only that match, builds nothing and fails below.
                                if (string.IsNullOrEmpty(fieldPath))
                                    break;

                                string entityValue = GetEntityValue(entity, fieldPath)?.ToLower();

                                string comparison = matchConditions.Groups["comparison"].Value;

                                string valueGroupName = matchConditions.Groups[CompareUtil.GN_VALUE].Success ? CompareUtil.GN_VALUE : CompareUtil.GN_VALUE_ALT;
                                string operatorGroupName = matchConditions.Groups[CompareUtil.GN_OPERATOR].Success ? CompareUtil.GN_OPERATOR : CompareUtil.GN_OPERATOR_ALT;

                                string targetValue = matchConditions.Groups[valueGroupName].Value.Replace("\"", "").Trim();
                                
                                bool isLocalCondition = false;

                                // A null target is decided by NullTest. Otherwise a missing or
                                // not-applicable entity value fails the comparison whatever the
                                // operator, '!=' included.
                                if (targetValue == "null")
                                    isLocalCondition = NullTest(comparison, lowerCondition, entityValue);
                                else if (string.IsNullOrEmpty(entityValue) || entityValue.Equals(PropertyExtractor.NotApplStr, StringComparison.InvariantCultureIgnoreCase))
                                    isLocalCondition = false;
                                else
                                    isLocalCondition = NotNullTest(comparison, lowerCondition, entityValue, targetValue, fieldPath);

                                string groupOperator = matchConditions.Groups[operatorGroupName].Value.Trim().ToLower();

                                string operatorParentheses = matchConditions.Groups[CompareUtil.GN_OPERATOR_PARENTHESIS].Success
                                    ? CompareUtil.GN_OPERATOR_PARENTHESIS
                                    : CompareUtil.GN_OPERATOR_PARENTHESIS_ALT;

                                bool operatorUsed = false;
                                bool endUsed = false;

                                if (matchConditions.Groups[CompareUtil.GN_START_PARENTHESIS].Success)
                                    evaluateExpression.Append(matchConditions.Groups[CompareUtil.GN_START_PARENTHESIS].Value);//Start Parenthesis

                                // The bool is written as "True" or "False", which the tokenizer
                                // lowercases into a literal.
                                evaluateExpression.Append(isLocalCondition);

                                if (matchConditions.Groups.Count >= 12)
                                {                                   
                                    if (groupOperator.Equals("or") || groupOperator.Equals("and"))
                                    {                                        
                                        string endParentheses = matchConditions.Groups[CompareUtil.GN_END_PARENTHESIS].Value;

                                        if (operatorParentheses != null)
                                        {
                                            if (endParentheses != "".Trim() || groupOperator.Trim() != "".Trim())
                                            {
                                                if (matchConditions.Groups[operatorParentheses].Success)
                                                {
                                                    evaluateExpression.Append(matchConditions.Groups[operatorParentheses].Value);
                                                    operatorUsed = true;
                                                }
                                            }
                                        }

                                        // The spaces inside the operator group are kept, so "True
                                        // and False" stays three words instead of running together
                                        // into one unknown word.
                                        evaluateExpression.Append(matchConditions.Groups[operatorGroupName].Value); //operator
                                        evalExpressionParenthesis(evaluateExpression, matchConditions, operatorParentheses, ref operatorUsed, ref endUsed);//End Parenthesis                                        
                                    }
                                }

                                evalExpressionParenthesis(evaluateExpression, matchConditions, operatorParentheses, ref operatorUsed, ref endUsed);
                            }//End match Group size
                        }

                        if (evaluateExpression.Length == 0)
                        {
                            Logger.Error("Expr -- invalid condition: {0}", lowerCondition);
                            return false;
                        }

                        // For a piece "@stop.a = 1 and @stop.b = 2" where only the first
                        // comparison holds, the built text is "True and False". That evaluates to
                        // false and fails the whole check.
                        if (Evaluate(evaluateExpression.ToString()))
                            continue;

                        return false;
                    }

                    Logger.Error("Expr -- invalid condition: {0}", lowerCondition);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Expr -- condition expression error");

                return false;
            }
        }

        /// <summary>
        /// Writes at most one parenthesis run after a target. If the run before the operator has
        /// not been written yet, it writes that run; otherwise it writes the end run. operatorUsed
        /// and endUsed carry this state across the calls made for one match, so that no run is
        /// written twice. For a tail "= 'x')" with no and/or, endParenth is empty and
        /// operatorParenth is ")", so ")" is appended once and operatorUsed becomes true.
        /// </summary>
        private void evalExpressionParenthesis(StringBuilder evalExpr, Match match, string operatorParentheses, ref bool operatorUsed, ref bool endUsed)
        {
            if (match.Groups[CompareUtil.GN_END_PARENTHESIS].Value != "")
            {
                if (operatorUsed)
                {
                    evalExpr.Append(match.Groups[CompareUtil.GN_END_PARENTHESIS].Value);//End Parenthesis
                    operatorUsed = false;
                    endUsed = true;
                }
                else
                {
                    if (match.Groups[operatorParentheses].Value.Trim() != "" && !endUsed)
                    {
                        evalExpr.Append(match.Groups[operatorParentheses].Value);//parenthesis before operator
                        operatorUsed = true;
                    }
                }
            }
            else
            {
                if (match.Groups[operatorParentheses].Value != "")
                {
                    if (operatorUsed == false)
                    {
                        evalExpr.Append(match.Groups[operatorParentheses].Value);//parenthesis before operator
                        operatorUsed = true;
                    }                    
                }
            }
        }
        
        /// <summary>
        /// Dispatches on runtime type to a PropertyExtractor getter. For any other type it logs and
        /// returns null, which the caller treats as a missing value.
        /// </summary>
        private string GetEntityValue(object entity, string field)
        {
            if(entity is Route)
            {
                return PropertyExtractor.GetValueFromRoute(entity as Route, field);
            }
            if(entity is Stop)
            {
                return PropertyExtractor.GetValueFromStop(entity as Stop, field);
            }
            if(entity is Job)
            {
                return PropertyExtractor.GetValueFromJob(entity as Job, field);
            }
            if (entity is Item)
            {
                return PropertyExtractor.GetValueFromItem(entity as Item, field, false);
            }

            Logger.Error("Expr -- invalid entity type: {0}", entity.GetType().Name);
            return null;
        }
        
        /// <summary>
        /// '=' against null holds for a null or empty value, and '!=' holds for any other value.
        /// Relational operators against null log a warning and fail.
        /// </summary>
        private bool NullTest(string comparison, string condition, string entityValue)
        {
            if (CompareUtil.IsEqualOp(comparison))
            {
                return string.IsNullOrEmpty(entityValue);
            }
            if (CompareUtil.IsNotEqualOp(comparison))
            {
                return !string.IsNullOrEmpty(entityValue);
            }

            Logger.Warning("Expr -- sign '{0}' used to compare to null value: {1}", comparison, condition);
            return false;
        }
        
        /// <summary>
        /// Tries a numeric comparison, then a date or time comparison, then a text comparison, and
        /// uses the first one that applies. The order matters: "0930" against "1015" is compared as
        /// the decimals 930 and 1015 before any time parsing happens.
        /// </summary>
        private bool NotNullTest(string comparison, string condition, string entityValue, string targetValue, string field)
        {
            // decimal test
            bool? equals= DecimalsSatisfiesCondition(comparison, targetValue, entityValue);
            if (equals.HasValue)
                return equals.Value;
            // date test
            bool? b = DatesSatisfiesCondition(field, comparison, targetValue, entityValue);
            if (b.HasValue)
                return b.Value;

            // Enum names are substituted only for the text comparison, after the numeric and date
            // tests have declined.
            targetValue = ConvertIfEnum(field, targetValue);

            if (CompareUtil.IsEqualOp(comparison))
                return AreValuesEqual(entityValue, targetValue);
            if (CompareUtil.IsNotEqualOp(comparison))
                return !AreValuesEqual(entityValue, targetValue);

            Logger.Warning("Expr -- sign '{0}' used to compare unsuitable values: {1}", comparison, condition);
            return !AreValuesEqual(entityValue, targetValue); // Для CompareUtil.IsRelationalOp(comparison)  и прочих операторов (например, *=)
        }

        /// <summary>
        /// An integer target on a .status, .type or .locationtype field becomes the lowercase name
        /// of the matching enum member, so it can match the entity's text value. An integer with no
        /// named member stays as its digits.
        /// </summary>
        private string ConvertIfEnum(string field, string targetValue)
        {
            if (int.TryParse(targetValue, out int intValue))
            {
                if (field.Contains(".status"))
                    return ((RoutingStatus)intValue).ToString().ToLower();
                if (field.Contains(".type"))
                    return ((StopTypes)intValue).ToString().ToLower();
                if (field.Contains(".locationtype"))
                    return ((LocationType)intValue).ToString().ToLower();
            }
            return targetValue;
        }

        /// <summary>
        /// Returns null when either side is not a number, so the caller falls through to the date
        /// test.
        /// </summary>
        private bool? DecimalsSatisfiesCondition(string sign, string targetValue, string entityValue)
        {
            if (targetValue.ToDecimal(out decimal target) &&
                entityValue.ToDecimal(out decimal entity))
            {
                switch (sign)
                {
                    case "=":
                        return entity == target;
                    case "==":
                        return entity == target;
                    case "!=":
                        return entity != target;
                    case "<>":
                        return entity != target;
                    case "<":
                        return entity < target;
                    case "<=":
                        return entity <= target;
                    case ">":
                        return entity > target;
                    case ">=":
                        return entity >= target;
                }
            }
            return null;
        }

        /// <summary>
        /// With a suffix, both sides are parsed with DateTime.TryParse and normalised: #date drops
        /// the time of day, #time keeps only hour and minute on a fixed day, and #datetime compares
        /// them as parsed. Without a suffix, TryToExtractTime tries fixed formats instead. Values
        /// that fail to parse stay at their defaults, and IsValidDateTime decides whether a result
        /// is returned.
        /// </summary>
        private bool? DatesSatisfiesCondition(string field, string sign, string targetValue, string entityValue)
        {
            DateTime target = new DateTime();
            DateTime entity = new DateTime();
            Match match = _dateTimeFieldRegex.Match(field);
            if (match.Success)
            {
                string dtType = match.Groups[2].Value;
                PropertyExtractor.GetFormatForDateType(dtType);
                if (DateTime.TryParse(targetValue, out target) && DateTime.TryParse(entityValue, out entity))
                {
                    target = CorrectForType(dtType, target);
                    entity = CorrectForType(dtType, entity);
                }
            }
            else
            {
                target = TryToExtractTime(targetValue);
                entity = TryToExtractTime(entityValue);
            }

            if (entity.IsValidDateTime() && target.IsValidDateTime())
            {
                switch (sign)
                {
                    case "=":
                        return entity == target;
                    case "==":
                        return entity == target;
                    case "!=":
                        return entity != target;
                    case "<>":
                        return entity != target;
                    case "<":
                        return entity < target;
                    case "<=":
                        return entity <= target;
                    case ">":
                        return entity > target;
                    case ">=":
                        return entity >= target;
                }
            }
            return null;
        }

        /// <summary>
        /// The text was lowercased earlier, so it is upper-cased for the default format. If that
        /// fails, "HHmm" is tried, which turns "0930" into 09:30 on the current date. If both fail,
        /// the default DateTime is returned.
        /// </summary>
        private DateTime TryToExtractTime(string value)
        {
            DateTime result;
            if (!DateTime.TryParseExact(value.ToUpper(), PropertyExtractor.GetFormatForDateType("default"), CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                DateTime.TryParseExact(value, "HHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out result);

            return result;
        }

        /// <summary>
        /// Replaces each actualtime token with the current time shifted by its offset and written
        /// in the default format, so "actualtime+1h30m" becomes now plus 90 minutes. After an
        /// exception, the text keeps the replacements made so far.
        /// </summary>
        private string ReplaceActualTime(string toParse)
        {
            var matches = _actualTime.Matches(toParse);
            if (matches.Count == 0)
                return toParse;

            try
            {
                foreach (Match m in matches.Cast<Match>().Reverse())
                {
                    DateTime cur = DateTime.Now;
                    var orientation = m.Groups[GROUP_OPERATOR].Value;
                    var minute = m.Groups[GROUP_MINUTES].Value;
                    var hour = m.Groups[GROUP_HOURS].Value;
                    cur = cur.AddMinutes(OperationToInt(orientation, minute));
                    cur = cur.AddHours(OperationToInt(orientation, hour));
                    // Only this match is swapped, at its own position. Matches are handled from
                    // the end so earlier indexes stay valid.
                    toParse = toParse.Remove(m.Index, m.Length).Insert(m.Index, cur.ToString(PropertyExtractor.GetFormatForDateType("default"), CultureInfo.InvariantCulture));
                }
            }
            catch { Logger.Debug("Parsing actual time error"); }

            return toParse;
        }

        /// <summary>
        /// One sign applies to both hours and minutes. Any sign other than '+' negates the count,
        /// and a missing count is 0.
        /// </summary>
        private int OperationToInt(string operation, string value)
        {
            if (string.IsNullOrEmpty(value))
                return 0;
            if(operation.Equals("+"))
                return value.ToInt(0);
            return (value.ToInt(0) * -1);
        }

        private DateTime CorrectForType(string dateType, DateTime dateTime)
        {
            switch (dateType)
            {
                case "date":
                    dateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 0, 0, 0);
                    break;
                case "time":
                    dateTime = new DateTime(2000, 1, 1, dateTime.Hour, dateTime.Minute, 0);
                    break;
            }

            return dateTime;
        }
        
        /// <summary>
        /// The match is anchored and case-insensitive, and a null entity value never equals
        /// anything.
        /// </summary>
        private static bool AreValuesEqual(string entityValue, string value)
        {
            return entityValue != null && Regex.IsMatch(entityValue, CreateRegexFromValue(value), RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Turns a LIKE-style target into a regex: '%' and '*' become '.*', '_' becomes '.', a
        /// [...] class is kept, and other text is escaped. For example, "ab%_c" becomes "^ab.*.c$".
        /// </summary>
        private static string CreateRegexFromValue(string pattern)
        {
            string result = _valueRegex.Replace
            ( 
             pattern,
             delegate (Match match)
             {
                 return match.Value == "%"
                    ? ".*"
                    : match.Value == "_"
                          ? "."
                          : (match.Value.StartsWith("[") && match.Value.EndsWith("]"))
                                ? match.Value
                                : match.Value == "*"
                                      ? ".*"
                                      : Regex.Escape(match.Value);
             }
            );
            return string.Format("^{0}$", result);
        }

        /// <summary>
        /// Splits on ';' without trimming or dropping empty pieces. It returns null only for null
        /// or empty input, which callers treat as no conditions.
        /// </summary>
        internal List<string> GetConditions(string conditionExpression)
        {
            if (!string.IsNullOrEmpty(conditionExpression))
            {
                string[] expressionArray = conditionExpression.Split(';');

                List<string> list = new List<string>();
                foreach (string s in expressionArray)
                    list.Add(s);

                if (list.Any())
                    return list;
            }
            return null;
        }
        
        private bool Evaluate(string expression)
        {
            return BoolEvalUtil.Evaluate(expression);
        }
    }
}
