/*
 * Compares a decimal against a text such as ">= 5" that holds a comparison operator and a numeric
 * target. Instead of throwing, it logs through Logger and returns false whenever the text cannot
 * be used. The operator and target regex pieces are public so that ConditionExpressionHelper can
 * build its field patterns from them, and the GN_ constants name the groups those pieces define.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using System.Text.RegularExpressions;

namespace Ralbebex.Mobile.Routing.Model.Scripts
{
    internal class CompareUtil
    {
        ///////// Constants
        public const string GN_COMPARISON = "comparison";
        public const string GN_VALUE = "value";
        public const string GN_VALUE_ALT = "value_alt";
        public const string GN_OPERATOR = "operator";
        public const string GN_OPERATOR_ALT = "operator_alt";
        public const string GN_OPERATOR_PARENTHESIS = "operatorParenth";
        public const string GN_OPERATOR_PARENTHESIS_ALT = "operatorParenth_alt";
        public const string GN_START_PARENTHESIS = "startParenth";
        public const string GN_END_PARENTHESIS = "endParenth";

        /// <summary>
        /// The two-character operators come before '&lt;', '&gt;' and '=', so that "&lt;=" is not
        /// read as "&lt;" followed by "=".
        /// </summary>
        public static readonly string OperatorGroup = @"(?<comparison><=|>=|==|<>|!=|<|>|=)";
        /// <summary>
        /// The quoted branch fills value and operator, while the unquoted branch fills value_alt
        /// and operator_alt; callers use whichever group succeeded. The final top-level '|$' lets
        /// the combined pattern match empty at the end of any text.
        /// </summary>
        public static readonly string TargetGroup = @"\s*(((""|'){1}(?<value>[^""']+)(""|'){1}(?<operatorParenth>(\)+|\(+)?)(?<operator> or | and |)?|$)|(?<value_alt>[^@""'\)\(]+)(?<operatorParenth_alt>(\)+|\(+)?)(?<operator_alt> or | and |\)|$){1})(?<endParenth>(\)+|\(+)?)|$";
        private static readonly Regex _arithCompareExpr = new Regex(OperatorGroup + TargetGroup);

        /// <summary>
        /// Set by Unity property injection, so it is filled only when the container builds the
        /// instance.
        /// </summary>
        [Unity.Dependency]
        public ILoggerService Logger { get; set; }

        public bool CheckWhereResult(WhereResult result, string exp)
        {
            // A WhereResult without a value never matches.
            if (!result.Value.HasValue)
                return false;

            return CompareDecimal(result.CompareOp, result.Value.Value, exp);
        }

        public bool CompareDecimal(string compareOp, decimal calculatedValue, string exp)
        {
            // Quotes are stripped before matching, so a target written as "5" in quotes is read by
            // the unquoted branch as 5.
            string expr = compareOp.Replace("\"", "").Trim();

            Match match = _arithCompareExpr.Match(expr);
            if (match.Success)
            {

                string comparison = match.Groups[GN_COMPARISON].Value;
                // A text with no operator still matches through the empty end match, and its empty
                // comparison group leads here.
                if (!string.IsNullOrEmpty(comparison))
                {
                    string strValue = (match.Groups[GN_VALUE].Success ? match.Groups[GN_VALUE] : match.Groups[GN_VALUE_ALT]).Value.Trim();
                    decimal value = 0m;
                    // For ">= 5", value_alt holds "5", so a calculated value of 7 returns true.
                    if (strValue.ToDecimal(out value))
                    {
                        switch (comparison)
                        {
                            case "=":
                            case "==":
                                return calculatedValue == value;
                            case "!=":
                            case "<>":
                                return calculatedValue != value;
                            case "<":
                                return calculatedValue < value;
                            case ">":
                                return calculatedValue > value;
                            case "<=":
                                return calculatedValue <= value;
                            case ">=":
                                return calculatedValue >= value;
                            default:
                                break;
                        }

                        LogError(exp, "invalid operator '{0}'", comparison);
                    }
                    else
                    {
                        LogError(exp, "target '{0}' is not a number", strValue);
                    }
                }
                else
                {
                    LogError(exp, "invalid or missing operator");
                }
            }
            else
            {
                LogError(exp, "invalid comparator '{0}'", expr);
            }
            return false;
        }

        private void LogError(string exp, string msg, object obj)
        {
            string s = string.Format(msg, obj?.ToString() ?? "");
            LogError(exp, s);
        }

        private void LogError(string exp, string msg)
        {
            Logger.Error("Expr -- " + msg + " in expression {1}", msg, exp);
        }

        /// <summary>
        /// These three checks classify the same operator spellings that CompareDecimal accepts;
        /// ConditionExpressionHelper uses them for null and non-numeric comparisons.
        /// </summary>
        public bool IsEqualOp(string opSign)
        {
            return opSign == "=" || opSign == "==";
        }

        public bool IsNotEqualOp(string opSign)
        {
            return opSign == "!=" || opSign == "<>";
        }

        public bool IsRelationalOp(string opSign)
        {
            return opSign == "<" || opSign == "<=" || opSign == ">" || opSign == ">=";
        }

    }
    
}
