/*
 * Evaluates a comparison between two sub-expressions against a dynamic context. Both operands are
 * evaluated first. Equality and ordering operators then go through ValueComparator.Compare, while
 * the like operator turns the right operand into an anchored, case-insensitive regular expression.
 */
namespace Ralbebex.Mobile.Expressions
{
    using System;
    using System.Text.RegularExpressions;

    public class RelationalExpression : CompoundExpression
    {
        protected RelationalOperator Relation
        {
            get;
        }

        public RelationalExpression( RelationalOperator relation, Expression first, Expression second)
            : base( first, second)
        {
            this.Relation = relation;
        }

        private string PrepareRegex( string pattern)
        {
            // Each token is a single wildcard, a bracketed character class kept verbatim, or a run
            // of literal text that gets escaped; for example 'a_c%' becomes '^a.c.*$'.
            Regex rgx = new Regex( "([%_*])|(\\[[^]]*\\])|([^%_*[]+)");
            pattern = rgx.Replace( pattern, (Match match) => 
            {
                switch( match.Value)
                {
                    case "%":
                    case "*":
                        return ".*";
                    case "_":
                        return ".";
                    default:
                        return match.Value.StartsWith( "[") && match.Value.EndsWith( "]") ? match.Value : Regex.Escape( match.Value);
                }
            });
            // Anchoring makes the pattern match the whole left value rather than any substring.
            pattern = "^" + pattern + "$";
            return pattern;
        }

        public override object Evaluate( dynamic context)
        {
            dynamic left = this.First.Evaluate( context);
            dynamic right = this.Second.Evaluate( context);

            switch( this.Relation)
            {
                case RelationalOperator.EqualsTo:
                    return ValueComparator.Compare( left, right) == 0;
                case RelationalOperator.NotEqualsTo:
                    return ValueComparator.Compare( left, right) != 0;
                case RelationalOperator.LikesTo:
                    // A null left operand yields false without calling Regex.IsMatch; the right
                    // operand serves as the like pattern.
                    return left != null && Regex.IsMatch( left, this.PrepareRegex( right), RegexOptions.IgnoreCase);
                case RelationalOperator.LessThan:
                    return ValueComparator.Compare( left, right) < 0;
                case RelationalOperator.LessThanEqualsTo:
                    return ValueComparator.Compare( left, right) <= 0;
                case RelationalOperator.GreaterThan:
                    return ValueComparator.Compare( left, right) > 0;
                case RelationalOperator.GreaterThanEqualsTo:
                    return ValueComparator.Compare( left, right) >= 0;
                default:
                    // An operator value with no case here is rejected only when the expression is
                    // evaluated, not when it is constructed.
                    throw new NotSupportedException( "The '" + this.Relation + "' relational operator is not supported.");
            }
        }

        public override string ToString()
        {
            // Renders prefix form such as LessThan(a, b), using each operand's own ToString.
            return string.Format( "{0}({1}, {2})", this.Relation, this.First, this.Second);
        }
    }
}
