/*
 * Resolves attribute paths such as "@stop.name" or "@job.extension.Key#date", and expressions that
 * start with "=", against route, stop, job and item objects, and returns display strings.
 * EvaluateExpression parses and caches "=" text. Any other text goes to a fallback delegate, so
 * each GetValueFrom* method passes its own path walker to SafeEvaluateExpression, which turns
 * exceptions into default values. A walker looks at the first dot segment and then reads a
 * property, an extension or a measure of its object, or hands the path to the parent job, stop or
 * route. Most missing values become localized not-applicable text. The class also writes stop
 * properties from strings and runs any/all queries over a stop's jobs and items.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Newtonsoft.Json;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Expressions;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Unity;
using DateTimeExtension = GARVEVEX.Foundation.Core.Utils.DateTimeExtension;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Linq;
using System.Text;
using System;
using System.Collections.Generic;


using System.Xml.Xsl;
using System.Runtime.InteropServices;
using Microsoft.CSharp.RuntimeBinder;
using System.Web;

namespace Ralbebex.Mobile.Routing.Model.Scripts
{
    /// <summary>
    /// Unity fills the properties marked [Dependency] when the container builds an instance. An
    /// instance created with new has them null, and the first Localization, Logger or Container use
    /// then throws. The two caches below last as long as the instance, so one shared instance pays
    /// for each parse and each invalid-path log only once.
    /// </summary>
    public class PropertyExtractor
    {
        /// <summary>
        /// The key is the entity's runtime type name followed by the full expression text. The same
        /// "=x" is therefore parsed and stored once for a Stop and again for a Job. A null entity
        /// adds an empty prefix, so the key is just "=x". Nothing ever removes an entry.
        /// </summary>
        private Dictionary<string, Expression> ExpressionCache { get; } = new Dictionary<string, Expression>();
        /// <summary>
        /// Holds the "@" paths that DefaultExpression has already reported. A bad path is then
        /// logged once per instance rather than on every evaluation of a list row.
        /// </summary>
        private HashSet<string> invalidExpressions = new HashSet<string>();

        /// <summary>
        /// Filled on the first read of NotApplStr.
        /// </summary>
        private string _notApplStr;
        /// <summary>
        /// Resolved on each call to reach the current IRoute for owner lookups and a CompareUtil
        /// for where comparisons.
        /// </summary>
        [Dependency]
        public IUnityContainer Container { get; set; }
        [Dependency]
        public ILocalizationService Localization { get; set; }
        [Dependency]
        public ConditionExpressionHelper ConditionHelper { get; set; }
        [Dependency]
        public ILoggerService Logger { get; set; }
        [Dependency]
        public IFieldEncryptionService Decrypter { get; set; }

        /// <summary>
        /// Looks up the localized not-applicable text once and caches it. If GetString returns
        /// null, the field stays null and the lookup runs again on the next read.
        /// </summary>
        public string NotApplStr
        {
            get
            {
                if (_notApplStr == null)
                {
                    _notApplStr = Localization.GetString("Common_NotApplicable");
                }

                return _notApplStr;
            }
        }

        /// <summary>
        /// This returns false here, so missing values render as NotApplStr. A derived class that
        /// returns true makes InvalidResult return null, and makes ConvertString, ConvertDecimal,
        /// ConvertDouble and ConvertInt return raw values. For example, ConvertInt(0) then gives
        /// "0" instead of the not-applicable text.
        /// </summary>
        public virtual bool UseInExpression
        {
            get { return false; }
        }

        /// <summary>
        /// Only text whose first character is '=' is parsed and evaluated against entity. Any other
        /// non-empty text returns whatever the fallback returns, or null if there is no fallback.
        /// Empty text returns null without calling the fallback. A null expression throws at
        /// .Length, and the Safe* wrappers catch that.
        /// </summary>
        public object EvaluateExpression(string expression, dynamic entity, Func<dynamic> fallback = null)
        {
            dynamic value = null;
            int expressionLength = expression.Length;
            if (expressionLength > 0)
            {
                if (expression[0] == '=')
                {
                    // The key includes the entity type, so a parse is never shared across entity
                    // types. This matters if Expression.Parse binds to the type; the key allows it
                    // either way.
                    var key = $"{entity?.GetType()}{expression}";
                    Expression parsedExpression;

                    if (!ExpressionCache.TryGetValue(key, out parsedExpression))
                    {
                        // Parse receives bounds 1 and the full length, which start past the
                        // leading '='. The parsed tree is stored before it is evaluated, so a
                        // later evaluation error still leaves it cached.
                        parsedExpression = Expression.Parse(expression, 1, expressionLength);
                        ExpressionCache[key] = parsedExpression;
                    }

                    // The cached parse is reused, but evaluation runs again on every call, so the
                    // value always reflects the entity's current state.
                    value = parsedExpression.Evaluate(entity);
                }
                else
                {
                    // For non-"=" text the result depends entirely on the caller's delegate. This
                    // is how the path walkers plug in.
                    value = fallback?.Invoke();
                }
            }

            return value;
        }

        /// <summary>
        /// Looks up the owner object by id in the container's current route, then evaluates against
        /// it. For non-"=" text the fallback is GetPropertyValue. That method looks the owner up
        /// again and calls SafeEvaluateExpression with the same text, which again is not "=", so
        /// its own panel runs and no loop forms. The route level returned by the lookup is not used
        /// here.
        /// </summary>
        public T SafeEvaluateExpression<T>(string expression, string ownerId)
        {
            dynamic owner = EntityUtil.GetOwnerById(Container.Resolve<IRoute>(), ownerId, out RouteLevel level);
            return SafeEvaluateExpression<T>(expression, owner,
                (Func<dynamic>)(() => GetPropertyValue(ownerId, expression)));
        }

        /// <summary>
        /// Null or whitespace text returns default(T) at once. A non-null result is converted with
        /// Convert.ChangeType, so the result "12" with T int gives 12, while "abc" raises a
        /// FormatException that is logged with the expression and gives 0. Exceptions thrown inside
        /// the fallback walkers end up here too. For T string the caller then gets null, not the
        /// not-applicable text.
        /// </summary>
        public T SafeEvaluateExpression<T>(string expression, dynamic entity,
            Func<dynamic> fallback = null)
        {
            T evaluateExpression = default(T);

            try
            {
                if (!string.IsNullOrWhiteSpace(expression))
                {
                    var result = EvaluateExpression(expression, entity, fallback);

                    if (result != null)
                    {
                        // A null result skips conversion and leaves default(T). This is null for
                        // strings and 0 for numbers.
                        evaluateExpression = (T)Convert.ChangeType(result, typeof(T));
                    }
                }
            }
            catch (InvalidCastException)
            {
                //expected behavior for e.g., changing decimal to int
            }
            catch (Exception ex)
            {
                // Every non-cast failure is logged with the expression text and swallowed, so
                // callers never see an exception from evaluation.
                Logger.Error(ex, "Error occurred while evaluating a data expression. Expression[" + expression + "]");
            }

            return evaluateExpression;
        }


        /// <summary>
        /// String form used by GetValue and GetConfigurableValue.
        /// </summary>
        public string SafeEvaluateExpression(string expression, dynamic entity,
            Func<dynamic> fallback = null)
        {
            return SafeEvaluateExpression<string>(expression, entity, fallback);
        }

        /// <summary>
        /// Chooses the walker by the runtime type of entity. A Route, null or any other type gets
        /// an empty string, not the not-applicable text.
        /// </summary>
        private string GetEntityValue(dynamic entity, string key)
        {
            var label = string.Empty;
            if (entity is Stop stop)
            {
                label = GetValueFromStop(stop, key);
            }
            else if (entity is Job job)
            {
                label = GetValueFromJob(job, key);
            }
            else if (entity is Item item)
            {
                label = GetValueFromItem(item, key);
            }
            return label;
        }

        public ConfigurableRowValue GetConfigurableValue(string expression, dynamic entity)
        {
            ConfigurableRowValue configurableRowValue = new ConfigurableRowValue();

            var tokens = expression.Split(',');

            configurableRowValue.LeftLabel = Decrypter.Decrypt(SafeEvaluateExpression(tokens[0], entity, (Func<dynamic>)(() => GetEntityValue(entity, tokens[0]))));

            // A one-token definition fills only LeftLabel, and the other fields keep their
            // defaults.
            if (tokens.Length >= 2)
            {
                // The value tokens go straight to the walker by entity type. The walker still
                // evaluates "=" text itself, because every GetValueFrom* method starts with
                // SafeEvaluateExpression.
                configurableRowValue.LeftValue = Decrypter.Decrypt(GetEntityValue(entity, tokens[1]));
                // Finds the format-type key mapped to FormatType.TimeSpan and flags the row if the
                // lowercased value path contains that key anywhere, for example as a '#' suffix.
                configurableRowValue.IsTimeSpan = tokens[1].ToLower().Contains(Expression.FormatTypes.FirstOrDefault(x => x.Value == FormatType.TimeSpan).Key);

                if (tokens.Length >= 3)
                {
                    // Splitting on ',' keeps the space after each comma. The label token is
                    // trimmed so that its fallback text does not start with a blank.
                    tokens[2] = tokens[2].TrimStart(' ');
                    configurableRowValue.RightLabel = Decrypter.Decrypt(SafeEvaluateExpression(tokens[2], entity, (Func<dynamic>)(() => tokens[2])));

                    // RightValue is filled only when there are exactly four tokens. With five or
                    // more, only the first three are used.
                    if (tokens.Length == 4)
                    {
                        configurableRowValue.RightValue = Decrypter.Decrypt(GetEntityValue(entity, tokens[3]));
                    }
                }
            }

            return configurableRowValue;
        }

        /// <summary>
        /// "=" and "@" must be the first characters and match as written. "where" matches in any
        /// case. " =x", with a leading space, returns false.
        /// </summary>
        public bool IsConditionExpression(string value)
        {
            return value != null && (value.StartsWith("=") || value.StartsWith("@") || value.ToLower().StartsWith("where"));
        }

        /// <summary>
        /// The result starts as defaultValue, or the not-applicable value when there is none, and
        /// an empty path returns it unchanged. Otherwise the owner is found by id. If the id finds
        /// nothing and pOwner is an Item, that item is used at item level. SafeEvaluateExpression
        /// handles "=" paths, and all other paths go to the panel delegate.
        /// </summary>
        public string GetPropertyValue(string ownerId, string attributePath, string defaultValue = null,
            dynamic pOwner = null)
        {
            string value = defaultValue ?? InvalidResult();
            if (!string.IsNullOrEmpty(attributePath))
            {
                dynamic owner =
                    EntityUtil.GetOwnerById(Container.Resolve<IRoute>(), ownerId, out RouteLevel level);

                // Lets callers pass an item that is not reachable from the current route.
                if (owner == null && pOwner is Item)
                {
                    owner = pOwner;
                    level = RouteLevel.Item;
                }

                Func<dynamic> panel = () =>
                {
                    var evalVal = defaultValue ?? InvalidResult();

                    // "@" paths go to the walker that matches the owner's level. owner is dynamic,
                    // so the call binds at run time to the object's actual type. A level outside
                    // the four cases leaves the default value.
                    if (attributePath.StartsWith("@"))
                    {
                        switch (level)
                        {
                            case RouteLevel.Route:
                                evalVal = GetValueFromRoute(owner, attributePath);
                                break;
                            case RouteLevel.Stop:
                                evalVal = GetValueFromStop(owner, attributePath);
                                break;
                            case RouteLevel.Job:
                                evalVal = GetValueFromJob(owner, attributePath);
                                break;
                            case RouteLevel.Item:
                                evalVal = GetValueFromItem(owner, attributePath);
                                break;
                        }
                    }
                    else
                    {
                        // Text without "@" is handed to the condition helper as a where
                        // expression. A null result keeps the default value.
                        var whereResult = ConditionHelper.ProcessWhereExpr(attributePath, ownerId);
                        if (whereResult != null)
                        {
                            // With no comparison operator the raw value is shown. With an
                            // operator, CompareUtil decides and the localized true or false text
                            // is returned.
                            if (string.IsNullOrEmpty(whereResult.CompareOp))
                            {
                                evalVal = whereResult.Value.ToString();
                            }
                            else
                            {
                                bool resultValue =
                                    Container.Resolve<CompareUtil>().CheckWhereResult(whereResult, attributePath);
                                evalVal = Localization.GetString(resultValue ? "Common_True" : "Common_False");
                            }
                        }
                    }

                    return evalVal;
                };

                // Wrapping the panel here means that "=" paths are evaluated directly against the
                // owner and never reach the panel.
                value = SafeEvaluateExpression<string>(attributePath, owner, panel);
            }

            return value;
        }

        public string GetValueFromRoute(Route route, string attributePath)
        {
            return SafeEvaluateExpression<string>(attributePath, route, () =>
            {
                var result = InvalidResult();
                var parts = attributePath.Split('.');
                var pool = parts[0].TrimStart('@').ToLower();

                switch (pool)
                {
                    case "route":
                        // "@route.extension.Key" reads a route extension, and a missing key
                        // segment or a route without extensions gives the not-applicable value.
                        if (parts[1].ToLower() == "extension")
                        {
                            if (route.HasExtensions && parts.Length >= 3)
                            {
                                result = GetExtension(route.Extensions.ExtensionItems, parts[2]);
                            }
                        }
                        else if (parts[1].ToLower() != "crew")
                        {
                            // The rest of the segment, including any '#' format suffix, is passed
                            // on, so "@route.arrtime#time" formats with the localized time format.
                            result = GetRouteProperty(route, parts[1]);
                        }

                        break;
                }

                return result;
            });
        }

        public string GetValueFromStop(Stop stop, string attributePath)
        {
            return SafeEvaluateExpression<string>(attributePath, stop, () =>
            {
                var result = InvalidResult();
                var fullPath = attributePath;
                var parts = attributePath.Split('.');
                var pool = parts[0].ToLower().TrimStart('@');
                switch (pool)
                {
                    case "stop":
                        if (parts[1].ToLower() == "extension")
                        {
                            if (stop.HasExtensions && parts.Length >= 3)
                            {
                                result = GetExtension(stop.Extensions.ExtensionItems, parts[2]);
                            }
                        }
                        else if (parts[1].ToLower() == "measure")
                        {
                            if (stop.HasMeasures && parts.Length >= 3)
                            {
                                result = GetMeasure(stop.Measures.MeasureItems, parts[2]);
                            }
                        }
                        else if (parts[1].ToLower() == "fulladdress")
                        {
                            // The injected localization service is passed along, and GetAdress
                            // uses that parameter for its format strings.
                            result = GetAdress(stop, Localization);
                        }
                        else
                        {
                            result = GetStopPropertyValue(stop, parts[1]);
                        }

                        break;
                    // The whole path, still starting with "@route", is passed to the route walker
                    // through the stop's trip.
                    case "route":
                        result = GetValueFromRoute(stop.ParentTrip.ParentRoute, attributePath);
                        break;
                    // An unknown "@" pool is logged once and gives the not-applicable value. Text
                    // without "@", such as "Hello", falls through here and comes back unchanged as
                    // a literal.
                    default:
                        result = DefaultExpression(fullPath);
                        break;
                }

                return result;
            });
        }

        /// <summary>
        /// A null job, or a value that does not parse as a decimal (such as the not-applicable
        /// text), gives 0. "12.5" gives 12.5 when the current culture uses '.' as its decimal
        /// separator.
        /// </summary>
        public decimal GetDecimalValueFromJob(Job job, string attributePath)
        {
            if (job != null)
            {
                var propValue = GetValueFromJob(job, attributePath);
                return ParseDecimalProperty(propValue);
            }

            return decimal.Zero;
        }

        /// <summary>
        /// Unlike the stop walker, this lowercases the whole path, and that lowercased text is what
        /// gets forwarded to the stop and route walkers. Extension and measure keys still match
        /// because they are compared case-insensitively. Only DefaultExpression sees the original
        /// casing.
        /// </summary>
        public string GetValueFromJob(Job job, string attributePath)
        {
            return SafeEvaluateExpression<string>(attributePath, job, () =>
            {
                var result = InvalidResult();
                if (job != null)
                {
                    var fullPath = attributePath;
                    attributePath = attributePath.ToLower();
                    var parts = attributePath.Split('.');

                    switch (parts[0].TrimStart('@'))
                    {
                        case "dependantjob":
                        case "dependentjob":
                            // A job with no dependents, or a null list, leaves the not-applicable
                            // value.
                            if (job.DependentJobs?.Any() != true)
                            {
                                break;
                            }

                            // When job.DependentJob returns null although dependents exist, the
                            // localized ambiguous text is returned.
                            var dependJob = job.DependentJob;
                            if (dependJob != null)
                            {
                                // The pool prefix is stripped so that the path can be evaluated
                                // from the dependent job's point of view. "@dependentjob.name"
                                // becomes "@job.name", and "@dependentjob.stop.city" becomes
                                // "@stop.city", which reads the dependent job's stop.
                                // String.Replace removes every occurrence of the prefix, not only
                                // the first.
                                var repPath = parts[0].TrimStart('@') + ".";
                                var evaldPath = ((parts.Length > 1 && (parts[1] == "stop" || parts[1] == "route"))
                                    ? attributePath.Replace(repPath, string.Empty)
                                    : attributePath.Replace(repPath, "job."));
                                result = GetValueFromJob(dependJob, evaldPath);
                            }
                            else
                            {
                                // GetValue sees a single "#" segment and returns only the
                                // localized text for that key.
                                result = GetValue(job, "#Common_Ambiguous");
                            }

                            break;
                        case "job":
                            if (parts[1] == "extension")
                            {
                                if (job.HasExtensions && parts.Length >= 3)
                                {
                                    result = GetExtension(job.Extensions.ExtensionItems, parts[2]);
                                }
                            }
                            else if (parts[1] == "measure")
                            {
                                if (job.HasMeasures && parts.Length >= 3)
                                {
                                    result = GetMeasure(job.Measures.MeasureItems, parts[2]);
                                }
                            }
                            else
                            {
                                result = GetJobProperty(job, parts[1]);
                            }

                            break;
                        case "stop":
                            // The lowercased path goes to the parent stop's walker.
                            result = GetValueFromStop(job.ParentStop, attributePath);
                            break;
                        case "route":
                            result = GetValueFromRoute(job.ParentTrip.ParentRoute, attributePath);
                            break;
                        default:
                            result = DefaultExpression(fullPath);
                            break;
                    }
                }

                return result;
            });
        }

        /// <summary>
        /// Same as GetDecimalValueFromJob, but the item walker supplies the text.
        /// </summary>
        public decimal GetDecimalValueFromItem(Item item, string attributePath)
        {
            if (item != null)
            {
                string propValue = GetValueFromItem(item, attributePath);
                return ParseDecimalProperty(propValue);
            }
            else
            {
                return decimal.Zero;
            }
        }

        public string GetValue(Item item, string keypath, bool decrypt = false)
        {
            return SafeEvaluateExpression(keypath, item, () =>
             {
                 var builder = new StringBuilder();
                 foreach (var path in keypath.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                 {
                     if (path.StartsWith("#"))
                     {
                         builder.Append(Localization.GetString(path.TrimStart('#')));
                     }
                     else
                     {
                         var pvalue = GetValueFromItem(item, path);
                         // Only path values are decrypted. Localized "#" pieces are appended as
                         // they are.
                         pvalue = decrypt ? Decrypter.Decrypt(pvalue) : pvalue;
                         builder.Append(pvalue);
                     }
                 }

                 return builder.ToString();
             });
        }

        /// <summary>
        /// Same composition as the Item overload, with each path piece resolved by the job walker.
        /// </summary>
        public string GetValue(Job job, string keypath, bool decrypt = false)
        {
            return SafeEvaluateExpression(keypath, job, () =>
            {
                var builder = new StringBuilder();
                foreach (var path in keypath.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (path.StartsWith("#"))
                    {
                        builder.Append(Localization.GetString(path.TrimStart('#')));
                    }
                    else
                    {
                        var pvalue = GetValueFromJob(job, path);
                        pvalue = decrypt ? Decrypter.Decrypt(pvalue) : pvalue;
                        builder.Append(pvalue);
                    }
                }

                return builder.ToString();
            });
        }

        /// <summary>
        /// Same composition as the Item overload, with each path piece resolved by the stop walker.
        /// </summary>
        public string GetValue(Stop stop, string keypath, bool decrypt = false)
        {
            return SafeEvaluateExpression(keypath, stop, () =>
            {
                var builder = new StringBuilder();
                foreach (var path in keypath.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (path.StartsWith("#"))
                    {
                        builder.Append(Localization.GetString(path.TrimStart('#')));
                    }
                    else
                    {
                        var pvalue = GetValueFromStop(stop, path);
                        pvalue = decrypt ? Decrypter.Decrypt(pvalue) : pvalue;
                        builder.Append(pvalue);
                    }
                }

                return builder.ToString();
            });
        }

        /// <summary>
        /// Lowercases the path like the job walker. Item paths read extensions, measures or
        /// properties, while "job", "stop" and "route" paths go to the item's parents with the
        /// lowercased path.
        /// </summary>
        public string GetValueFromItem(Item item, string attributePath, bool decrypt = false)
        {
            return SafeEvaluateExpression(attributePath, item, () =>
            {
                var result = InvalidResult();
                var fullPath = attributePath;
                attributePath = attributePath.ToLower();
                var parts = attributePath.Split('.');
                switch (parts[0].TrimStart('@'))
                {
                    case "item":
                        if (parts[1] == "extension")
                        {
                            if (item.HasExtensions && parts.Length >= 3)
                            {
                                result = GetExtension(item.Extensions.ExtensionItems, parts[2]);
                            }
                        }
                        else if (parts[1] == "measure")
                        {
                            if (item.HasMeasures && parts.Length >= 3)
                            {
                                result = GetMeasure(item.Measures.MeasureItems, parts[2]);
                            }
                        }
                        else
                        {
                            result = GetItemProperty(item, parts[1]);
                        }
                        break;
                    case "dependantjob":
                    case "dependentjob":
                        var job = item.ParentJob;
                        if (job.DependentJobs?.Any() == true)
                        {
                            // With several dependents, the match is the first one whose IsPickup()
                            // differs from the parent job's and that holds an item with this
                            // ItemId. For example, a pickup parent with two dependents picks the
                            // non-pickup one that contains this item. With one dependent it is
                            // taken as is, and no match gives the ambiguous text.
                            var dependJob = job.DependentJobs.Count > 1 ? job.DependentJobs.FirstOrDefault(j => j.JobType.IsPickup() != job.JobType.IsPickup() && j.Items.Any(i => i.ItemId == item.ItemId)) : job.DependentJobs.FirstOrDefault();
                            if (dependJob != null)
                            {
                                var repPath = parts[0].TrimStart('@') + ".";
                                var evaldPath = ((parts.Length > 1 && (parts[1] == "stop" || parts[1] == "route"))
                                    ? attributePath.Replace(repPath, string.Empty)
                                    : attributePath.Replace(repPath, "job."));
                                result = GetValueFromJob(dependJob, evaldPath);
                            }
                            else
                            {
                                // A parent job without dependents skips this block and leaves the
                                // not-applicable value.
                                result = GetValue(item, "#Common_Ambiguous");
                            }
                        }
                        break;
                    case "job":
                        result = GetValueFromJob(item.ParentJob, attributePath);
                        break;
                    case "stop":
                        result = GetValueFromStop(item.ParentStop, attributePath);
                        break;
                    case "route":
                        result = GetValueFromRoute(item.ParentTrip.ParentRoute, attributePath);
                        break;
                    default:
                        result = DefaultExpression(fullPath);
                        break;
                }

                return result;
            });
        }

        /// <summary>
        /// Separates literal text from unknown "@" paths. Text without "@" is returned as is, so
        /// callers can mix fixed words with paths. An "@" path is logged only the first time this
        /// instance sees it and always returns the not-applicable value.
        /// </summary>
        private string DefaultExpression(string expr)
        {
            if (expr.StartsWith("@"))
            {
                if (!invalidExpressions.Contains(expr))
                {
                    invalidExpressions.Add(expr);
                    Logger.Error("Invalid expression : " + expr);
                }

                return InvalidResult();
            }
            return expr;
        }

        public string GetValueForSso(string attributePath, IConfiguration configuration, ISsoService sso, DriverOptions options)
        {
            try
            {
                attributePath = attributePath.ToLower();
                var parts = attributePath.Split('.');
                switch (parts[0].TrimStart('@'))
                {
                    case "sso":
                        switch (parts[1])
                        {
                            case "username":
                                return configuration.DeviceInfo.DriverId;
                            case "authtoken":
                                // The ticket is URL-encoded with HttpUtility.UrlEncode, so for
                                // example a space becomes "+". The value is ready to go in a query
                                // string.
                                return HttpUtility.UrlEncode(sso.AuthTicket);
                            case "vin":
                                return options.VehicleId;
                            case "orgid":
                                return configuration.DeviceInfo.OrgId;
                        }

                        return InvalidResult();
                    default:
                        Logger.Error("Expr -- invalid route property: {parts[1]}", parts[1]);
                        return InvalidResult();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Could not evaluate SSO expression");
                return InvalidResult();
            }
        }

        /// <summary>
        /// The property may end in "#time", "#date" or "#datetime" to choose a localized format,
        /// and any other suffix gives the fixed pattern from GetFormatForDateType. Only a single
        /// '#' counts. "arrtime#date#x" splits into three parts, keeps the default date-time format
        /// and reads "arrtime".
        /// </summary>
        public string GetRouteProperty(Route route, string property)
        {
            List<string> parts = property.Split('#').ToList();
            var format = Localization.DateFormat("Common_DateTimeFormat");
            if (parts.Count == 2)
            {
                format = GetFormatForDateType(parts[1]);
            }

            property = parts[0];
            try
            {
                switch (property.ToLower())
                {
                    case "id":
                        // The id is returned raw, so an empty id stays empty instead of becoming
                        // not-applicable text.
                        return route.RouteId;
                    case "name":
                        return ConvertString(route.Name);
                    case "orgid":
                        return ConvertString(route.OrgId);
                    case "groupid":
                        return ConvertString(route.GroupId);
                    case "personcount":
                        // The count is turned into text before ConvertString sees it, so the
                        // result is never empty and a count of 0 shows as "0".
                        return ConvertString(route.PersonCount.ToString());
                    case "wglnguid":
                        return ConvertString(route.wGlnGuid);
                    case "did":
                        return ConvertString(route.DriverId);
                    case "truckid":
                        return ConvertString(route.TruckId);
                    case "trailerid":
                        return ConvertString(route.TrailerId);
                    case "trackable":
                        return ConvertString(route.Trackable);
                    case "arrtime":
                        return ConvertDateTime(route.ArriveTime, format);
                    case "deptime":
                        return ConvertDateTime(route.DepartTime, format);
                    case "tstamp":
                        return ConvertDateTime(route.TimeStamp, format);
                    default:
                        Logger.Error("Expr -- invalid route property: {property}", property);
                        return InvalidResult();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Expr -- unable to get value from route: {property}", property);
                return InvalidResult();
            }
        }

        /// <summary>
        /// Reads a stop field by lowercase name. Date fields use the optional '#' format suffix, as
        /// in GetRouteProperty. Enum, bool and int fields such as seq or status are converted with
        /// ToString, so 0 shows as "0". Decimal, double and most string fields turn empty or zero
        /// values into the not-applicable value. Unknown names and exceptions are logged and give
        /// the not-applicable value.
        /// </summary>
        public string GetStopPropertyValue(Stop stop, string property)
        {
            var parts = property.Split('#').ToList();
            var format = Localization.DateFormat("Common_DateTimeFormat");
            if (parts.Count == 2)
            {
                format = GetFormatForDateType(parts[1]);
            }

            property = parts[0];
            try
            {
                switch (property.ToLower())
                {
                    case "id":
                        return stop.StopId;
                    case "name":
                        return ConvertString(stop.StopName);
                    case "seq":
                        return stop.Sequence.ToString();
                    case "pnum":
                        return ConvertString(stop.PhoneNumber);
                    case "mobileno":
                        return ConvertString(stop.MobileNumber);
                    case "latitude":
                        // A nonzero latitude is shown with six decimals, for example 45.5 becomes
                        // "45.500000", and 0 becomes the not-applicable value.
                        return ConvertDecimal(stop.Latitude);
                    case "longitude":
                        return ConvertDecimal(stop.Longitude);
                    case "latitudeint":
                        // The integer coordinates always show their number, including 0.
                        return ConvertInt(stop.LatitudeInt, true);
                    case "longitudeint":
                        return ConvertInt(stop.LongitudeInt, true);
                    case "geostop":
                        return stop.GeoStop.ToString();
                    case "address":
                        return ConvertString(stop.Address);
                    case "address2":
                        // An empty Address2 gives an empty string rather than the not-applicable
                        // text.
                        return string.IsNullOrEmpty(stop.Address2) ? "" : stop.Address2;
                    case "city":
                        return ConvertString(stop.City);
                    case "pcode":
                        return ConvertString(stop.PCode);
                    case "cname":
                        return ConvertString(stop.ContactName);
                    case "state":
                        return ConvertString(stop.State);
                    case "country":
                        return ConvertString(stop.Country);
                    case "addresstext":
                        return ConvertString(stop.AddressText);
                    case "comment":
                        return ConvertString(stop.Comment);
                    case "allowmiss":
                        return stop.AllowMiss.ToString();
                    case "nomiss":
                        return stop.NoMiss.ToString();
                    case "locationtype":
                        return stop.LocationType.ToString();
                    case "locationuse":
                        return stop.LocationUse.ToString();
                    case "geofence":
                        return stop.Geofence.ToString();
                    case "geofenceunits":
                        return ConvertString(stop.GeofenceUnitsStr);
                    case "open":
                        return ConvertString(stop.Open);
                    case "close":
                        return ConvertString(stop.Close);
                    case "status":
                        return stop.Status.ToString();
                    case "stopkey":
                        return ConvertString(stop.StopKey);
                    case "projarr":
                    // "projarr" and "arrtime" are aliases of the same projected arrival field.
                    case "arrtime":
                        return ConvertDateTime(stop.ProjectedArrive, format);
                    case "plandep":
                        return ConvertDateTime(stop.PlannedDepart, format);
                    case "planarr":
                        return ConvertDateTime(stop.PlannedArrive, format);
                    case "projdep":
                    // "projdep" and "cmptime" both read the projected departure.
                    case "cmptime":
                        return ConvertDateTime(stop.ProjectedDepart, format);
                    case "planbegin":
                        return ConvertDateTime(stop.PlannedBegin, format);
                    case "plancomp":
                        return ConvertDateTime(stop.PlannedComplete, format);
                    case "earliesttime":
                        return ConvertDateTime(stop.EarliestTime, format);
                    case "latesttime":
                        return ConvertDateTime(stop.LatestTime, format);
                    case "selectedwindowlatest":
                        return ConvertDateTime(stop.SelectedWindowLatestTime, format);
                    case "selectedwindowearliest":
                        return ConvertDateTime(stop.SelectedWindowEarliestTime, format);
                    case "custno":
                        return ConvertString(stop.CustomerNumber);
                    case "locationkey":
                        return ConvertString(stop.LocationKey);
                    case "type":
                        return stop.StopType.ToString();
                    case "driverprojecteddelivery":
                        return ConvertDateTime(stop.DriverProjectedDelivery, format);
                    case "driverprojecteddepart":
                        return ConvertDateTime(stop.DriverProjectedDepart, format);
                    case "deliveryquantity":
                        return ConvertDouble(stop.DeliveryQuantity);

                    case "deliveryvolume":
                        return ConvertDouble(stop.DeliveryVolume);

                    case "deliveryweight":
                        return ConvertDouble(stop.DeliveryWeight);

                    case "merchquantity":
                        return ConvertDouble(stop.MerchQuantity);

                    case "merchvolume":
                        return ConvertDouble(stop.MerchVolume);

                    case "merchweight":
                        return ConvertDouble(stop.MerchWeight);

                    case "deliveryservicetime":
                        return ConvertInt(stop.DeliveryServiceTime);
                    case "plannedservicetime":
                        return ConvertInt(stop.PlannedServiceTime);
                    case "deliveryplannedservicetime":
                        return ConvertInt(stop.DeliveryPlannedServiceTime);
                    case "arrive":
                        // "arrive" and "complete" read the recorded arrival and departure times,
                        // which are different fields from the projected ones above.
                        return ConvertDateTime(stop.ArrivedTime, format);
                    case "complete":
                        return ConvertDateTime(stop.DepartTime, format);
                    default:
                        Logger.Error("Expr -- invalid stop property: {property}", property);
                        return InvalidResult();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Expr -- unable to get value from stop: {property}", property);
                return InvalidResult();
            }
        }

        /// <summary>
        /// Same suffix and fallback rules as GetStopPropertyValue, for job fields.
        /// </summary>
        public string GetJobProperty(Job job, string property)
        {
            var parts = property.Split('#').ToList();
            var format = Localization.DateFormat("Common_DateTimeFormat");
            if (parts.Count == 2)
            {
                format = GetFormatForDateType(parts[1]);
            }
            property = parts[0];
            try
            {
                switch (property.ToLower())
                {
                    case "id":
                        return job.JobId;
                    case "name":
                        return ConvertString(job.JobName);
                    case "locationkey":
                        return ConvertString(job.LocationKey);
                    case "jkey":
                        return ConvertString(job.JobKey);
                    case "dispid":
                        return ConvertString(job.DispId);
                    case "comment":
                        return ConvertString(job.Comment);
                    case "desc":
                        return ConvertString(job.Desc);
                    case "pcs":
                        // pcs always shows its number, so 0 gives "0". vol and wt of 0 give the
                        // not-applicable value.
                        return ConvertDouble(job.Pcs, true);
                    case "vol":
                        return ConvertDouble(job.Vol);
                    case "wt":
                        return ConvertDouble(job.Wt);
                    case "projbegun":
                        return ConvertDateTime(job.ProjectedBegin, format);
                    case "projcmp":
                        return ConvertDateTime(job.ProjectedComplete, format);
                    case "open":
                        return ConvertString(job.Open);
                    case "close":
                        return ConvertString(job.Close);
                    case "type":
                        return job.JobType.ToString();
                    case "status":
                        return job.Status.ToString();
                    default:
                        Logger.Error("Expr -- invalid job property: {property}", property);
                        return InvalidResult();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Expr -- unable to get value from job: {property}", property);
                return InvalidResult();
            }
        }

        /// <summary>
        /// Item properties take no '#' format suffix, and the whole property text is matched. "id"
        /// and "itemkey" are returned raw. pcs always shows its number. Unknown names are logged
        /// and give the not-applicable value.
        /// </summary>
        public string GetItemProperty(Item item, string property)
        {
            try
            {
                switch (property.ToLower())
                {
                    case "id":
                        return item.ItemId;
                    case "key":
                        return ConvertString(item.ProductKey);
                    case "itemkey":
                        return item.ItemKey;
                    case "name":
                        return ConvertString(item.ItemName);
                    case "desc":
                        return ConvertString(item.Desc);
                    case "comment":
                        return ConvertString(item.Comment);
                    case "status":
                        return item.Status.ToString();
                    case "pcs":
                        return ConvertInt(item.Pcs, true);
                    case "vol":
                        return ConvertDouble(item.Vol);
                    case "wt":
                        return ConvertDouble(item.Wt);
                    case "dispid":
                        return item.DispId.ToString();
                    default:
                        Logger.Error("Expr -- invalid item property: {property}", property);
                        return InvalidResult();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Expr -- unable to get value from item: {property}", property);
                return InvalidResult();
            }
        }

        /// <summary>
        /// This is the single source of the "no value" result used throughout: the localized
        /// not-applicable text, or null when UseInExpression is true.
        /// </summary>
        private string InvalidResult()
        {
            return !UseInExpression ? NotApplStr : null;
        }

        /// <summary>
        /// The key is the text before '#' and is matched case-insensitively against ExtensionName.
        /// A missing extension, or one with an empty value, gives the not-applicable value.
        /// </summary>
        public string GetExtension(List<Extension> extensions, string extensionString)
        {
            var parts = extensionString.Split('#').ToList();

            var extensionkey = parts[0];
            var extension =
                extensions.FirstOrDefault(ext => ext.ExtensionName.ToLower() == extensionkey.ToLower());
            if (extension == null || String.IsNullOrEmpty(extension.Value))
            {
                return InvalidResult();
            }
            var format = string.Empty;
            // Any suffix makes the value a date candidate. "#date" uses the localized date format,
            // and an unknown suffix uses the fixed pattern.
            if (parts.Count == 2)
            {
                format = GetFormatForDateType(parts[1]);
            }
            DateTime dt;
            // Only a value that DateTime.TryParse accepts is reformatted. A value that does not
            // parse, or one with no suffix, is returned exactly as stored.
            if (format != string.Empty && DateTime.TryParse(extension.Value, out dt))
            {
                return ConvertDateTime(dt, format);
            }
            return extension.Value;
        }

        /// <summary>
        /// The key before '#' is matched case-insensitively, and measures with a null Key are
        /// skipped. No suffix, or "#actual", returns the actual value when there is one and
        /// otherwise the planned value. Any other suffix, such as "#planned", always returns the
        /// planned value.
        /// </summary>
        public string GetMeasure(List<Measure> measures, string measureString)
        {
            var parts = measureString.Split('#').ToList();

            var measurekey = parts[0];
            var measure = measures.FirstOrDefault(msr => msr.Key?.ToLower() == measurekey.ToLower());
            if (measure == null)
            {
                return InvalidResult();
            }
            var valueType = string.Empty;
            if (parts.Count == 2)
            {
                valueType = parts[1].ToLower();
            }
            if (valueType == string.Empty || valueType == "actual")
            {
                if (!measure.ActualValue.HasValue)
                {
                    return measure.PlannedValue.ToString();
                }
                else
                {
                    return measure.ActualValue.ToString();
                }
            }
            else
            {
                return measure.PlannedValue.ToString();
            }
        }

        /// <summary>
        /// Whitespace-only fields count as absent. The street part and the city/state/postal-code
        /// part are each built on their own, then joined with ", " when both exist. With nothing
        /// present the result is an empty string, not the not-applicable text. The Localization
        /// parameter hides the injected property of the same name.
        /// </summary>
        public string GetAdress(Stop stop, ILocalizationService Localization)
        {

            var streetAddress = string.IsNullOrWhiteSpace(stop.Address) ? null : stop.Address;
            var streetAddress2 = string.IsNullOrWhiteSpace(stop.Address2) ? null : stop.Address2;
            string street;

            // The two street lines are combined with a localized pattern only when both are
            // present. Otherwise the one that exists is used, or an empty string.
            if (streetAddress == null && streetAddress2 == null)
            {
                street = string.Empty;
            }
            else if (streetAddress2 == null)
            {
                street = streetAddress;
            }
            else if (streetAddress == null)
            {
                street = streetAddress2;
            }
            else
            {
                street = Localization.Format("StopDetail_AddressStreet", streetAddress, streetAddress2);
            }

            var cityName = string.IsNullOrWhiteSpace(stop.City) ? null : stop.City;
            var stateName = string.IsNullOrWhiteSpace(stop.State) ? null : stop.State;
            var postalCode = string.IsNullOrWhiteSpace(stop.PCode) ? null : stop.PCode;

            string cityStatePc;

            // Only the full set and the city-plus-state pair have localized patterns. Every other
            // mix, such as city with postal code only, goes to the comma join below.
            if (cityName == null && stateName == null && postalCode == null)
            {
                cityStatePc = string.Empty;
            }
            else if (cityName != null && stateName != null && postalCode != null)
            {
                cityStatePc = Localization.Format("StopDetail_AddressCityStatePCode", cityName, stateName, postalCode);
            }
            else if (cityName != null && stateName != null && postalCode == null)
            {
                cityStatePc = Localization.Format("StopDetail_AddressCityState", cityName, stateName);
            }
            else
            {
                // Nulls are filtered out before joining, so city "A" with postal code "P" gives
                // "A, P".
                var words = new LinkedList<string>();

                words.AddLast(cityName);
                words.AddLast(stateName);
                words.AddLast(postalCode);

                cityStatePc = string.Join(", ",
                    words.Where(w => w != null).ToArray());
            }
            // Joins the street and locality parts with ", " when both exist, and otherwise returns
            // whichever one is non-empty.
            if (!String.IsNullOrEmpty(street) && !String.IsNullOrEmpty(cityStatePc))
            {
                return string.Join(", ", street, cityStatePc);
            }
            else if (!String.IsNullOrEmpty(street))
            {
                return street;
            }
            else if (!String.IsNullOrEmpty(cityStatePc))
            {
                return cityStatePc;
            }
            else
            {
                return String.Empty;
            }
        }

        public bool SetStopValue(Stop stop, string attributePath, string value)
        {
            bool isSuccessful = false;
            if (attributePath.StartsWith("@stop."))
            {
                // Replace removes every occurrence of the prefix, not only the leading one.
                attributePath = attributePath.Replace("@stop.", string.Empty);
                try
                {
                    switch (attributePath.ToLower())
                    {
                        case "id":
                            stop.StopId = value;
                            return true;
                        case "name":
                            stop.StopName = value;
                            return true;
                        case "seq":
                            // Sequence uses int.Parse, so "3.0" or an empty string throws and ends
                            // in the catch.
                            stop.Sequence = int.Parse(value);
                            return true;
                        case "pnum":
                            stop.PhoneNumber = value;
                            return true;
                        case "mobileno":
                            stop.MobileNumber = value;
                            return true;
                        case "latitude":
                            stop.Latitude = StringUtil.ToDecimal(value, 0);
                            return true;
                        case "longitude":
                            stop.Longitude = StringUtil.ToDecimal(value, 0);
                            return true;
                        case "geostop":
                            stop.GeoStop = int.Parse(value);
                            return true;
                        case "address":
                            stop.Address = value;
                            return true;
                        case "address2":
                            stop.Address2 = value;
                            return true;
                        case "city":
                            stop.City = value;
                            return true;
                        case "pcode":
                            stop.PCode = value;
                            return true;
                        case "cname":
                            stop.ContactName = value;
                            return true;
                        case "state":
                            stop.State = value;
                            return true;
                        case "comment":
                            stop.Comment = value;
                            return true;
                        case "allowmiss":
                            stop.AllowMiss = Boolean.Parse(value);
                            return true;
                        case "nomiss":
                            stop.NoMiss = Boolean.Parse(value);
                            return true;
                        case "locationtype":
                            // Enum.Parse here is case-sensitive and also accepts the enum's
                            // numeric text.
                            stop.LocationType = (LocationType)Enum.Parse(typeof(LocationType), value);
                            return true;
                        case "locationuse":
                            stop.LocationUse = int.Parse(value);
                            return true;
                        case "geofence":
                            stop.Geofence = StringUtil.ToDouble(value, 0.0);
                            return true;
                        case "geofenceunits":
                            stop.GeofenceUnitsStr = value;
                            return true;
                        case "open":
                            stop.Open = value;
                            return true;
                        case "close":
                            stop.Close = value;
                            return true;
                        case "status":
                            stop.Status = (RoutingStatus)Enum.Parse(typeof(RoutingStatus), value);
                            return true;
                        case "stopkey":
                            stop.StopKey = value;
                            return true;
                        case "projarr":
                            stop.ProjectedArrive = DateTime.Parse(value);
                            return true;
                        case "plandep":
                            stop.PlannedDepart = DateTime.Parse(value);
                            return true;
                        case "planarr":
                            stop.PlannedArrive = DateTime.Parse(value);
                            return true;
                        case "projdep":
                            stop.ProjectedDepart = DateTime.Parse(value);
                            return true;
                        case "earliesttime":
                            stop.EarliestTime = DateTime.Parse(value);
                            return true;
                        case "latesttime":
                            stop.LatestTime = DateTime.Parse(value);
                            return true;
                        case "selectedwindowearliest":
                            stop.SelectedWindowEarliestTime = DateTime.Parse(value);
                            return true;
                        case "selectedwindowlatest":
                            stop.SelectedWindowLatestTime = DateTime.Parse(value);
                            return true;
                        case "planbegin":
                            stop.PlannedBegin = DateTime.Parse(value);
                            return true;
                        case "plancomp":
                            stop.PlannedComplete = DateTime.Parse(value);
                            return true;
                        case "custno":
                            stop.CustomerNumber = value;
                            return true;
                        case "locationkey":
                            stop.LocationKey = value;
                            return true;
                        case "type":
                            stop.StopType = (StopTypes)Enum.Parse(typeof(StopTypes), value);
                            return true;
                        case "driverprojecteddelivery":
                            stop.DriverProjectedDelivery = DateTime.Parse(value);
                            return true;
                        case "driverprojecteddepart":
                            stop.DriverProjectedDepart = DateTime.Parse(value);
                            return true;
                        case "deliveryquantity":
                            stop.DeliveryQuantity = StringUtil.ToDouble(value, 0);
                            return true;
                        case "deliveryvolume":
                            stop.DeliveryVolume = StringUtil.ToDouble(value, 0);
                            return true;

                        case "deliveryweight":
                            stop.DeliveryWeight = StringUtil.ToDouble(value, 0);
                            return true;
                        case "merchquantity":
                            stop.MerchQuantity = StringUtil.ToDouble(value, 0);
                            return true;
                        case "merchvolume":
                            stop.MerchVolume = StringUtil.ToDouble(value, 0);
                            return true;
                        case "merchweight":
                            stop.MerchWeight = StringUtil.ToDouble(value, 0);
                            return true;
                        case "deliveryservicetime":
                            stop.DeliveryServiceTime = int.Parse(value);
                            return true;
                        case "plannedservicetime":
                            stop.PlannedServiceTime = int.Parse(value);
                            return true;
                        case "deliveryplannedservicetime":
                            stop.DeliveryPlannedServiceTime = int.Parse(value);
                            return true;
                        default:
                            // Setting never reaches this point for a known name, because each case
                            // returns true right after it assigns.
                            return false;
                    }
                }
                catch (Exception se)
                {
                    // A failed write is logged with the stripped property name and reported as
                    // false.
                    Logger.Error(se,"Setting value from stop failed:" + attributePath);
                    return false;
                }
            }
            return isSuccessful;
        }


        public string GetStopPropertyName(string attributePath)
        {
            if (attributePath.StartsWith("@stop."))
            {
                attributePath = attributePath.Replace("@stop.", string.Empty);
                Stop stop = new Stop();
                switch (attributePath.ToLower())
                {
                    case "id":
                        return "StopId";
                    case "name":
                        return "StopName";
                    case "seq":
                        return "Sequence";
                    case "pnum":
                        return "PhoneNumber";
                    case "mobileno":
                        return "MobileNumber";
                    case "latitude":
                        return "Latitude";
                    case "longitude":
                        return "Longitude";
                    case "geostop":
                        return "GeoStop";
                    case "address":
                        return "Address";
                    case "address2":
                        return "Address2";
                    case "city":
                        return "City";
                    case "pcode":
                        return "PCode";
                    case "cname":
                        return "ContactName";
                    case "state":
                        return "State";
                    case "comment":
                        return "Comment";
                    case "allowmiss":
                        return "AllowMiss";
                    case "nomiss":
                        return "NoMiss";
                    case "locationtype":
                        return "LocationType";
                    case "locationuse":
                        return "LocationUse";
                    case "geofence":
                        return "Geofence";
                    case "geofenceunits":
                        return "GeofenceUnits";
                    case "open":
                        return "Open";
                    case "close":
                        return "Close";
                    case "status":
                        return "Status";
                    case "stopkey":
                        return "StopKey";
                    case "projarr":
                        return "ProjectedArrive";
                    case "plandep":
                        return "PlannedDepart";
                    case "planarr":
                        return "PlannedArrive";
                    case "projdep":
                        return "ProjectedDepart";
                    case "earliesttime":
                        return "EarliestTime";
                    case "latesttime":
                        return "LatestTime";
                    case "custno":
                        return "CustomerNumber";
                    case "locationkey":
                        return "LocationKey";
                    case "type":
                        return "StopType";
                    case "driverprojecteddelivery":
                        return "DriverProjectedDelivery";
                    case "driverprojecteddepart":
                        return "DriverProjectedDepart";
                    case "deliveryquantity":
                        return "DeliveryQuantity";

                    case "deliveryvolume":
                        return "DeliveryVolume";

                    case "deliveryweight":
                        return "DeliveryWeight";

                    case "merchquantity":
                        return "MerchQuantity";
                    case "merchvolume":
                        return "MerchVolume";
                    case "merchweight":
                        return "MerchWeight";
                    case "deliveryservicetime":
                        return "DeliveryServiceTime";
                    case "plannedservicetime":
                        return "PlannedServiceTime";
                    case "deliveryplannedservicetime":
                        return "DeliveryPlannedServiceTime";
                    default:
                        return null;
                }
            }
            else
            {
                return null;
            }
        }

        public bool EvaluateQueryExpression(Stop stop, string expression)
        {
            try
            {
                string anyQualifier = "any";
                string allQualifier = "all";
                if (expression != null && expression.Length > 0)
                {
                    // Both checks use the same lowercased text, so "ANY" and "All" are accepted.
                    bool isAnyExpression = expression.ToLower().StartsWith(anyQualifier);
                    bool isAllExpression = expression.ToLower().StartsWith(allQualifier);

                    // Dropping exactly three characters works for both "any" and "all". The
                    // condition text keeps its opening parenthesis and loses its original casing.
                    string qry = expression.ToLower().Substring(3);
                    string c = qry[0].ToString();
                    bool result = isAllExpression;

                    // A stop condition is checked once on the stop itself, with the same result
                    // for any and all.
                    if (qry.StartsWith("(@stop"))
                        return ConditionHelper.EvaluateConditionExpression(qry, stop.Id);

                    // For "any", the first job that passes returns true. For "all", the first job
                    // that fails returns false. A completed loop returns true for "all" and false
                    // for "any". A stop with no jobs returns false for both. For example, "any"
                    // over jobs that fail then pass returns true at the second job.
                    if (qry.StartsWith("(@job"))
                    {
                        if (!stop.HasJobs)
                            result = false;

                        foreach (Job job in stop.Jobs)
                        {
                            if (isAnyExpression)
                            {
                                if (ConditionHelper.EvaluateConditionExpression(qry, job.Id))
                                    return true;
                            }
                            else
                            {
                                if (!ConditionHelper.EvaluateConditionExpression(qry, job.Id))
                                    return false;
                            }
                        }
                        return result;
                    }
                    // Every item of every job is checked with the same early exits as the job
                    // loop. Any job without items sets the final result to false, so "all" can end
                    // false even when every existing item passes.
                    if (qry.StartsWith("(@item"))
                    {
                        foreach (Job job in stop.Jobs)
                        {
                            if (!job.HasItems)
                                result = false;

                            foreach (Item item in job.Items)
                            {
                                if (isAnyExpression)
                                {
                                    if (ConditionHelper.EvaluateConditionExpression(qry, item.Id))
                                        return true;
                                }
                                else
                                {
                                    if (!ConditionHelper.EvaluateConditionExpression(qry, item.Id))
                                        return false;
                                }
                            }
                        }
                        return result;
                    }
                }
                // Non-empty text whose remainder starts with none of the three prefixes, and null
                // or empty text, end here as false.
                return false;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error parsing query expression");
                return false;
            }
        }

        /// <summary>
        /// Maps the '#' suffix used by the property readers to a format string. time, date and
        /// datetime in any case use localized formats, and anything else gets a fixed
        /// year-month-day-hour-minute pattern.
        /// </summary>
        public string GetFormatForDateType(string propertyType)
        {
            switch (propertyType.ToLower())
            {
                case "time":
                    return Localization.DateFormat("Common_TimeFormat");
                case "date":
                    return Localization.DateFormat("Common_DateFormat");
                case "datetime":
                    return Localization.DateFormat("Common_DateTimeFormat");
                default:
                    return "yyyy-MM-ddTHH:mm";
            }
        }

        /// <summary>
        /// Under UseInExpression, text passes through unchanged, including null or empty. Otherwise
        /// empty or null becomes the not-applicable text.
        /// </summary>
        private string ConvertString(string str)
        {
            if (UseInExpression)
                return str;

            if (!String.IsNullOrEmpty(str))
                return str;
            else
                return NotApplStr;
        }

        /// <summary>
        /// IsValidDateTime decides whether the value is formatted. An invalid one gives the
        /// not-applicable text even under UseInExpression, unlike the other converters. Formatting
        /// uses the current culture with the given pattern.
        /// </summary>
        private string ConvertDateTime(DateTime dt, string format)
        {
            if (DateTimeExtension.IsValidDateTime(dt))
                return dt.ToString(format);
            else
                return NotApplStr;
        }

        /// <summary>
        /// Six fixed decimals for display, with 0 treated as no value. Under UseInExpression the
        /// plain ToString value is returned, including "0".
        /// </summary>
        private string ConvertDecimal(decimal dval)
        {
            if (UseInExpression)
                return dval.ToString();

            if (dval != decimal.Zero)
                return dval.ToString("0.000000");
            else
                return NotApplStr;
        }

        /// <summary>
        /// alwaysUSeValue makes 0 show as "0" for fields where zero is meaningful. Otherwise 0
        /// becomes the not-applicable text.
        /// </summary>
        private string ConvertDouble(double dval, bool alwaysUSeValue = false)
        {
            if (UseInExpression || alwaysUSeValue)
                return dval.ToString();

            if (dval != 0)
                return dval.ToString();
            else
                return NotApplStr;
        }

        /// <summary>
        /// Same rule as ConvertDouble, for integer fields.
        /// </summary>
        private string ConvertInt(int ival, bool alwaysUSeValue = false)
        {
            if (UseInExpression || alwaysUSeValue)
                return ival.ToString();

            if (ival != 0)
                return ival.ToString();
            else
                return NotApplStr;
        }

        /// <summary>
        /// Uses decimal.TryParse with the current culture. Null, the not-applicable text or other
        /// unparseable text gives 0.
        /// </summary>
        private decimal ParseDecimalProperty(string propValue)
        {
            var parsedResult = default(decimal);
            if (decimal.TryParse(propValue, out parsedResult))
                return parsedResult;
            return decimal.Zero;
        }
    }
}
