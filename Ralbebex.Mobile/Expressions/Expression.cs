/*
 * Parses a small expression language into a tree of Expression nodes in one left-to-right pass,
 * and evaluates that tree against a context object. The private Parse loop reads one character at
 * a time. It builds value tokens (quoted strings, numbers, '@', '$' and '#' names, keywords) and
 * hands each operator's operand to a recursive Parse call that carries the enclosing operator as
 * context. HasPrecedence decides whether that nested call keeps an operator or gives it back by
 * restoring index, so the caller can apply it to the larger left side. Brackets start a fresh
 * scope with no operator context, and every parse failure is raised as an ExpressionException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Ralbebex.Mobile.Expressions
{
    /// <summary>
    /// Every parsed node derives from this type and supplies Evaluate; the static members below are
    /// the parser, which keeps no state apart from the shared keyword tables.
    /// </summary>
    public abstract class Expression
    {
        /// <summary>
        /// Tags the operator whose operand is being parsed, passed down as the current context so
        /// HasPrecedence can decide which later operators a nested Parse call may keep; None marks
        /// the top level or a bracketed scope.
        /// </summary>
        private enum Operator
        {
            None,
            ArithmeticOperator,
            CastingOperator,
            RelationalOperator,
            LogicalNotOperator,
            LogicalAndOperator,
            LogicalOrOperator,
            ConcatOperator,
            FormatOperator,
            NullCoalescingOperator,
            ConditionalOperator
        }

        /// <summary>
        /// Opens and closes string literals; inside one, two delimiters in a row stand for a single
        /// delimiter character.
        /// </summary>
        private static char StringLiteralDelimiter { get; } = '\'';

        private static char[] IdentifierTerminators { get; } =
        {
            ' ', StringLiteralDelimiter, '-', '@', '$', '.', ',', '#', '(', '{', '[', ']', '}', ')', '+', '<', '>', '=', '!', '?', ':'
        };

        /// <summary>
        /// Prefix function keywords; each must be followed by '(' and may only start a value, never
        /// follow one.
        /// </summary>
        private static Dictionary<string, AggregateOperator> AggregateOperators = new Dictionary<string, AggregateOperator>
        {
            ["count"] = AggregateOperator.Count,
            ["sum"] = AggregateOperator.Sum,
            ["avg"] = AggregateOperator.Average,
            ["min"] = AggregateOperator.Min,
            ["max"] = AggregateOperator.Max,
            ["comma"] = AggregateOperator.Comma,
            ["single"] = AggregateOperator.Single
        };

        /// <summary>
        /// Postfix format keywords: they take the value parsed so far plus a specification parsed
        /// after them, using the current culture, or the invariant one when the keyword is directly
        /// followed by '!'.
        /// </summary>
        public static Dictionary<string, FormatType> FormatTypes = new Dictionary<string, FormatType>
        {
            ["as"] = FormatType.String,
            ["datetime"] = FormatType.DateTime,
            ["timespan"] = FormatType.TimeSpan
        };

        /// <summary>
        /// Prefix cast keywords taking one parenthesised operand, with the same optional '!' for
        /// the invariant culture.
        /// </summary>
        public static Dictionary<string, CastType> CastingTypes = new Dictionary<string, CastType>
        {
            ["int"] = CastType.Int,
            ["double"] = CastType.Double,
            ["decimal"] = CastType.Decimal
        };

        /// <summary>
        /// Prefix arithmetic keywords whose parenthesised argument must be a comma pair, as in
        /// add(1, 2).
        /// </summary>
        public static Dictionary<string, ArithmeticOperator> ArithmeticOperators = new Dictionary<string, ArithmeticOperator>
        {
            ["add"] = ArithmeticOperator.Add,
            ["sub"] = ArithmeticOperator.Subtract,
            ["mul"] = ArithmeticOperator.Multiply,
            ["div"] = ArithmeticOperator.Divide,
            ["mod"] = ArithmeticOperator.Modulus
        };

        /// <summary>
        /// Computes the node's value against the caller's context object; ParseAndEvaluate passes
        /// null when no context is given.
        /// </summary>
        public abstract object Evaluate(object context);

        /// <summary>
        /// Counts by stepping the enumerator to the end; an empty sequence gives 0.
        /// </summary>
        protected static int GetCount(IEnumerable enumeration)
        {
            var iterator = enumeration.GetEnumerator();
            var count = 0;
            while (iterator.MoveNext())
                count++;
            return count;
        }

        /// <summary>
        /// Returns the first element, or null for an empty sequence; a null first element therefore
        /// looks the same as an empty sequence.
        /// </summary>
        protected static object GetFirstOrDefault(IEnumerable enumeration)
        {
            var iterator = enumeration.GetEnumerator();
            if (!iterator.MoveNext())
                return null;
            return iterator.Current;
        }

        /// <summary>
        /// The check is on result, so a null result raises ExpressionExpected here.
        /// </summary>
        private static Expression EnsureResult(Expression result, string expression, int index)
        {
            if (result == null)
                throw new ExpressionException(ExpressionError.ExpressionExpected, expression, index);
            return result;
        }

        /// <summary>
        /// Guards tokens that can only start a value: if this scope already holds a result, the
        /// token is out of place and UnexpectedToken is thrown; returning true lets the call sit
        /// inside &amp;&amp; chains.
        /// </summary>
        private static bool EnsureNoResult(Expression result, string expression, int index)
        {
            if (result != null)
                throw new ExpressionException(ExpressionError.UnexpectedToken, expression, index);
            return true;
        }

        /// <summary>
        /// Matches keyword case-insensitively, starting at the character the caller has already
        /// consumed; on a mismatch it returns false and leaves index unchanged, so the caller can
        /// probe keyword after keyword at the same spot.
        /// </summary>
        private static bool ParseKeyword(string keyword, string expression, ref int index, int length)
        {
            // index already points past the first character, which belongs to the keyword, so the
            // comparison starts one step back.
            var i = index - 1;
            var j = 0;
            var k = keyword.Length;
            while (i < length && j < k)
                if (char.ToLower(expression[i++]) != char.ToLower(keyword[j++]))
                    return false;
            index = i;
            return true;
        }

        private static string ParseIdentifier(string expression, ref int index, int length)
        {
            var i = index;
            i = expression.IndexOfAny(IdentifierTerminators, i);
            // With no terminator left, the name runs to the end of the range.
            if (i == -1 && length > 0)
                i = length;
            // A prefix directly followed by a terminator, as in '@.', gives an empty name and
            // raises IdentifierExpected.
            if (i == index)
                throw new ExpressionException(ExpressionError.IdentifierExpected, expression, index);
            var result = expression.Substring(index, i - index);
            index = i;
            return result;
        }

        /// <summary>
        /// Reads digits with at most one '.', then an optional one-letter type suffix (B, I, L, F,
        /// D, M, any case); '12.5m' becomes the decimal 12.5, '42' the long 42 and '4.0' the double
        /// 4.0, while a second '.' raises InvalidNumber.
        /// </summary>
        private static object ParseNumericLiteral(string expression, ref int index, int length)
        {
            bool isFloat = false;
            // The caller has already consumed the first character, a digit or a leading '-', so it
            // is included by starting one step back.
            var start = index - 1;
            var last = '\0';
            while (index < length)
            {
                last = expression[index];
                if (!char.IsDigit(last))
                    if (last == '.')
                    {
                        if (isFloat)
                            throw new ExpressionException(ExpressionError.InvalidNumber, expression, index);
                        isFloat = true;
                    }
                    else
                        break;
                index++;
            }
            var number = expression.Substring(start, index - start);
            // The character after the digits is assumed to be a suffix and stepped over; the
            // default case steps back when it is not.
            index++;
            switch (char.ToUpper(last))
            {
                case 'B': return byte.Parse(number, CultureInfo.InvariantCulture);
                // Parsing uses the invariant culture, so a '.' inside the number is always the
                // decimal separator.
                case 'I': return int.Parse(number, CultureInfo.InvariantCulture);
                case 'L': return long.Parse(number, CultureInfo.InvariantCulture);
                case 'F': return float.Parse(number, CultureInfo.InvariantCulture);
                case 'D': return double.Parse(number, CultureInfo.InvariantCulture);
                case 'M': return decimal.Parse(number, CultureInfo.InvariantCulture);
                default:
                    // Not a suffix: the character is given back so the main loop reads it, and a
                    // seen '.' chooses double over long; at the end of input last holds no suffix
                    // letter, so this path is taken too.
                    index--;
                    if (isFloat)
                        return double.Parse(number, CultureInfo.InvariantCulture);
                    return long.Parse(number, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Reads from after the opening quote up to the closing one, turning each doubled quote
        /// into one, so 'it''s' yields it's; reaching the end first raises UnclosedQuotation.
        /// </summary>
        private static string ParseStringLiteral(string expression, ref int index, int length)
        {
            var result = new System.Text.StringBuilder();
            var closed = false;
            while (index < length)
            {
                var current = expression[index++];
                // A quote followed by another quote is an escaped quote: the second one is skipped
                // and a single quote is appended below; any other quote ends the literal.
                if (current == StringLiteralDelimiter)
                    if (index < length && expression[index] == StringLiteralDelimiter)
                        index++;
                    else
                    {
                        closed = true;
                        break;
                    }
                result.Append(current);
            }
            if (!closed)
                throw new ExpressionException(ExpressionError.UnclosedQuotation, expression, index);
            return result.ToString();
        }

        /// <summary>
        /// Joins two parts into a CompositeExpression, or returns whichever one is non-null when
        /// the other is missing; used for dotted paths, parenthesised groups and filters that
        /// cannot attach to a field.
        /// </summary>
        private static Expression CreateCompoundExpression(Expression first, Expression second)
        {
            if (first != null)
            {
                if (second != null)
                    return new CompositeExpression(first, second);
                return first;
            }
            return second;
        }

        private static bool IsNumeric(char character, string expression, int index, int length)
        {
            return char.IsDigit(character) || (character == '-' && index < length && char.IsDigit(expression[index]));
        }

        private static bool ParseKeywordAndEnsureNoResult(string keyword, string expression, ref int index, int length, Expression result)
        {
            return ParseKeyword(keyword, expression, ref index, length) && EnsureNoResult(result, expression, index);
        }

        private static bool HasLogicalPrecendence(Operator current, Operator next)
        {
            return (next == Operator.RelationalOperator || next == Operator.LogicalNotOperator || next == Operator.NullCoalescingOperator);
        }

        private static bool HasPrecedence(Operator current, Operator next)
        {
            var result = true;
            switch (current)
            {
                // A cast operand keeps no operator, leaving everything after its bracket group to
                // the caller.
                case Operator.CastingOperator:
                    result = false;
                    break;
                case Operator.ConcatOperator:
                    // Concatenation binds tighter than comparison: in 'a' + 'b' = 'ab' the '='
                    // goes back to the caller, which compares the whole concatenation.
                    result = next != Operator.RelationalOperator;
                    break;
                case Operator.RelationalOperator:
                    // A comparison's right side stops at AND, OR and '?', which then apply to the
                    // whole comparison.
                    result = next != Operator.LogicalAndOperator && next != Operator.LogicalOrOperator && next != Operator.ConditionalOperator;
                    break;
                case Operator.LogicalNotOperator:
                case Operator.LogicalAndOperator:
                    result = HasLogicalPrecendence(current, next);
                    break;
                case Operator.LogicalOrOperator:
                    // OR's right side also keeps AND, so '@a OR @b AND @c' is @a OR (@b AND @c),
                    // while AND's right side hands OR back to the caller.
                    result = HasLogicalPrecendence(current, next) || next == Operator.LogicalAndOperator;
                    break;
                case Operator.FormatOperator:
                    // A format specification stops at '+', at comparisons and at another format
                    // keyword.
                    result = next != Operator.ConcatOperator && next != Operator.RelationalOperator && next != Operator.FormatOperator;
                    break;
                case Operator.NullCoalescingOperator:
                    // The right side of '??' keeps only a NOT prefix; any other operator applies
                    // to the whole coalescing result.
                    result = (next == Operator.LogicalNotOperator);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Matches a word operator, requires at least one character after it, then asks
        /// HasPrecedence; the answer is stored in precedence, which is the caller's done flag, so a
        /// refused operator leads to the give-back.
        /// </summary>
        private static bool ParseOperator(Operator next, string keyword, string expression, ref int index, int length, Operator current, ref bool precedence)
        {
            return ParseKeyword(keyword, expression, ref index, length) && index < length && (precedence = HasPrecedence(current, next));
        }

        /// <summary>
        /// Adds the culture choice: the current culture by default, or the invariant culture when
        /// the keyword is directly followed by '!', as in 'int!(...)'; the index check in the first
        /// overload keeps that read in range.
        /// </summary>
        private static bool ParseOperator(Operator next, string keyword, string expression, ref int index, int length, Operator current, ref bool precedence, out CultureInfo culture)
        {
            culture = CultureInfo.CurrentCulture;
            var result = ParseOperator(next, keyword, expression, ref index, length, current, ref precedence);
            if (result && expression[index] == '!')
            {
                index++;
                culture = CultureInfo.InvariantCulture;
            }
            return result;
        }

        /// <summary>
        /// Builds a comparison from the operand already parsed (ExpressionExpected if there is
        /// none) and a right side parsed in relational context.
        /// </summary>
        private static RelationalExpression ParseRelationalExpression(RelationalOperator relation, Expression operand1, string expression, ref int index, int length)
        {
            return new RelationalExpression(relation, EnsureResult(operand1, expression, index), Parse(expression, ref index, length, null, false, true, Operator.RelationalOperator));
        }

        /// <summary>
        /// On a keyword match, stores HasPrecedence into the caller's done flag, and only when it
        /// is true builds the LogicalExpression with the right side parsed in the operator's own
        /// context; returns whether the operator was consumed.
        /// </summary>
        private static bool ParseLogicalExpression(string keyword, string expression, ref int index, int length, LogicalOperator criteria, Operator current, Operator next, ref bool precedence, ref Expression result)
        {
            var done = false;
            if (ParseKeyword(keyword, expression, ref index, length))
                if (precedence = HasPrecedence(current, next))
                {
                    result = new LogicalExpression(criteria, EnsureResult(result, expression, index), Parse(expression, ref index, length, null, false, true, next));
                    done = true;
                }
            return done;
        }

        /// <summary>
        /// Picks the part a filter attaches to: the Second of a CompoundExpression, otherwise the
        /// expression itself.
        /// </summary>
        private static Expression GetLastExpression(Expression result)
        {
            var compound = result as CompoundExpression;
            if (compound != null)
                return compound.Second;
            return result;
        }

        private static void AppendFilterExpression(Expression filter, ref Expression result)
        {
            var data = GetLastExpression(result) as DataFieldExpression;
            if (data != null)
                data.Field.Filters.Add(filter);
            else
                result = CreateCompoundExpression(result, filter);
        }

        private static void EnsureToken(ref char? criteria, char token, string expression, int index)
        {
            if (criteria != null)
            {
                if (criteria != token)
                    throw new ExpressionException(ExpressionError.UnexpectedToken, expression, index);
                criteria = null;
            }
        }

        /// <summary>
        /// Reads tokens into result until the range ends, a closer or an outside ':' is met, an
        /// operator belongs to an outer call, or one construct has been read when multiple is
        /// false. expected demands a first token, conditional lets ':' end a then-branch, current
        /// is the enclosing operator for HasPrecedence, and newScope marks a bracketed call that
        /// consumes its closer.
        /// </summary>
        private static Expression Parse(string expression, ref int index, int length, char? expected = null, bool conditional = false, bool multiple = true, Operator current = Operator.None, bool newScope = false)
        {
            Expression result = null;
            var done = true;
            // Position just after the last accepted token; restoring index to it hands the current
            // character back to the caller.
            var previous = index;
            while (index < length)
            {
                // index moves past the character before any branch runs, which is why the helpers
                // read a token's first character at index - 1.
                var current2 = expression[index++];
                if (!char.IsWhiteSpace(current2))
                {
                    EnsureToken(ref expected, current2, expression, index);
                    // Tokens that start a value pass through EnsureNoResult. Bracket groups
                    // recurse in a fresh scope, and '{' and '[' become predicate and index
                    // filters. ',' builds a pair whose right side reads the rest, so '1, 2, 3' is
                    // Pair(1, Pair(2, 3)). '.' needs a value before it. 'now' is read once at
                    // parse time, so the literal keeps that moment on every later evaluation.
                    if (current2 == StringLiteralDelimiter && EnsureNoResult(result, expression, index))
                        result = new LiteralExpression(ParseStringLiteral(expression, ref index, length));
                    else if (IsNumeric(current2, expression, index, length) && EnsureNoResult(result, expression, index))
                        result = new LiteralExpression(ParseNumericLiteral(expression, ref index, length));
                    else if (current2 == '(')
                        result = CreateCompoundExpression(result, Parse(expression, ref index, length, null, false, true, Operator.None, true));
                    else if (current2 == '{')
                        AppendFilterExpression(new PredicateExpression(Parse(expression, ref index, length, null, false, true, Operator.None, true)), ref result);
                    else if (current2 == '[')
                        AppendFilterExpression(new IndexExpression(Parse(expression, ref index, length, null, false, true, Operator.None, true)), ref result);
                    else if (current2 == ']' || current2 == '}' || current2 == ')')
                    {
                        // Any of ']', '}' or ')' ends the scope; a bracketed call consumes it,
                        // while any other call gives it back so the bracketed caller above can
                        // consume it.
                        if (!newScope)
                            index = previous;
                        break;
                    }
                    else if (current2 == ',')
                        result = new PairExpression(EnsureResult(result, expression, index), Parse(expression, ref index, length, null, false, true, current));
                    else if (current2 == '@' && EnsureNoResult(result, expression, index))
                        result = new DataFieldExpression(new DataField(ParseIdentifier(expression, ref index, length)));
                    else if (current2 == '$' && EnsureNoResult(result, expression, index))
                        result = new ConfigDataFieldExpression(new DataField(ParseIdentifier(expression, ref index, length)));
                    else if (current2 == '#' && EnsureNoResult(result, expression, index))
                        result = new LocalizedTextExpression(ParseIdentifier(expression, ref index, length));
                    else if (current2 == '.')
                        result = CreateCompoundExpression(EnsureResult(result, expression, index), new DataFieldExpression(new DataField(ParseIdentifier(expression, ref index, length))));
                    else if (ParseKeywordAndEnsureNoResult("null", expression, ref index, length, result))
                        result = LiteralExpression.Null;
                    else if (ParseKeywordAndEnsureNoResult("true", expression, ref index, length, result))
                        result = LiteralExpression.True;
                    else if (ParseKeywordAndEnsureNoResult("false", expression, ref index, length, result))
                        result = LiteralExpression.False;
                    else if (ParseKeywordAndEnsureNoResult("now", expression, ref index, length, result))
                        result = new LiteralExpression(DateTime.Now);
                    else
                    {
                        // Operators follow; each test assigns done from HasPrecedence, so an
                        // operator refused in this context leaves done false and is handed back
                        // below.
                        if (current2 == '+' && (done = HasPrecedence(current, Operator.ConcatOperator)))
                            result = new ConcatExpression(EnsureResult(result, expression, index), Parse(expression, ref index, length, null, false, true, Operator.ConcatOperator));
                        else if (current2 == '<' && index < length && (done = HasPrecedence(current, Operator.RelationalOperator)))
                        {
                            var token = RelationalOperator.LessThan;
                            // '<' followed by '=' is one operator; the index check above keeps
                            // this read in range.
                            if (expression[index] == '=')
                            {
                                index++;
                                token = RelationalOperator.LessThanEqualsTo;
                            }
                            result = ParseRelationalExpression(token, result, expression, ref index, length);
                        }
                        else if (current2 == '>' && index < length && (done = HasPrecedence(current, Operator.RelationalOperator)))
                        {
                            var token = RelationalOperator.GreaterThan;
                            if (expression[index] == '=')
                            {
                                index++;
                                token = RelationalOperator.GreaterThanEqualsTo;
                            }
                            result = ParseRelationalExpression(token, result, expression, ref index, length);
                        }
                        else if (current2 == '=' && index < length && (done = HasPrecedence(current, Operator.RelationalOperator)))
                        {
                            // Both '=' and '==' mean equality.
                            if (expression[index] == '=')
                                index++;
                            result = ParseRelationalExpression(RelationalOperator.EqualsTo, result, expression, ref index, length);
                        }
                        else if (current2 == '!' && index < length)
                        {
                            // '!=' is a comparison; a lone '!' is a NOT prefix only when nothing
                            // has been parsed yet in this scope.
                            if (expression[index] == '=' && (done = HasPrecedence(current, Operator.RelationalOperator)))
                            {
                                index++;
                                result = ParseRelationalExpression(RelationalOperator.NotEqualsTo, result, expression, ref index, length);
                            }
                            else if (result == null && (done = HasPrecedence(current, Operator.LogicalNotOperator)))
                                result = new NotExpression(Parse(expression, ref index, length, null, false, true, Operator.LogicalNotOperator));
                        }
                        else if (ParseKeyword("LIKES", expression, ref index, length) && (done = HasPrecedence(current, Operator.RelationalOperator)))
                            result = ParseRelationalExpression(RelationalOperator.LikesTo, result, expression, ref index, length);
                        else if (current2 == '?' && index < length)
                        {
                            // A single '?' starts a conditional: the then-branch is parsed with
                            // conditional set so that its ':' is consumed, and the else-branch is
                            // parsed with no operator context, so it keeps every operator that
                            // follows.
                            if (expression[index] != '?' && (done = HasPrecedence(current, Operator.ConditionalOperator)))
                                result = new ConditionalExpression(EnsureResult(result, expression, index), Parse(expression, ref index, length, null, true), Parse(expression, ref index, length));
                            else if (expression[index] == '?' && (done = HasPrecedence(current, Operator.NullCoalescingOperator)))
                            {
                                index++;
                                // The second '?' is skipped, then the fallback is parsed in
                                // null-coalescing context.
                                result = new NullCoalescingExpression(EnsureResult(result, expression, index), Parse(expression, ref index, length, null, false, true, Operator.NullCoalescingOperator));
                            }
                        }
                        else if (current2 == ':')
                        {
                            // A ':' ends a then-branch, which consumes it; anywhere else it is
                            // handed back so the call parsing the then-branch sees it.
                            if (!conditional)
                                index = previous;
                            break;
                        }
                        else if (!ParseLogicalExpression("AND", expression, ref index, length, LogicalOperator.And, current, Operator.LogicalAndOperator, ref done, ref result) && !ParseLogicalExpression("OR", expression, ref index, length, LogicalOperator.Or, current, Operator.LogicalOrOperator, ref done, ref result))
                        {
                            // Word operators are tried in the order cast, arithmetic, format,
                            // aggregate; a keyword that does not match leaves index where it was.
                            var find = false;
                            foreach (var casting in CastingTypes)
                                if (ParseOperator(Operator.CastingOperator, casting.Key, expression, ref index, length, current, ref done, out var culture))
                                {
                                    // The cast operand must start with '(' and only that one group
                                    // is read.
                                    result = new CastExpression(casting.Value, culture, Parse(expression, ref index, length, '(', false, false, Operator.CastingOperator));
                                    find = true;
                                    break;
                                }
                            if (!find)
                                foreach (var arithmetic in ArithmeticOperators)
                                    if (ParseOperator(Operator.ArithmeticOperator, arithmetic.Key, expression, ref index, length, current, ref done, out var culture) && EnsureNoResult(result, expression, index))
                                    {
                                        // The bracket group must parse to a comma pair, whose two
                                        // sides become the operands; 'add(1)' raises
                                        // PairExpressionExpected.
                                        if (!(Parse(expression, ref index, length, '(', false, false, Operator.ArithmeticOperator) is PairExpression pair))
                                            throw new ExpressionException(ExpressionError.PairExpressionExpected, expression, index);
                                        result = new ArithmeticExpression(arithmetic.Value, pair.First, pair.Second);
                                        find = true;
                                        break;
                                    }
                            if (!find)
                                foreach (var format in FormatTypes)
                                    if (ParseOperator(Operator.FormatOperator, format.Key, expression, ref index, length, current, ref done, out var culture))
                                    {
                                        // The specification after the keyword is parsed first and
                                        // the earlier value becomes the formatted operand; a
                                        // format keyword with no value before it raises
                                        // ExpressionExpected.
                                        result = new FormatExpression(format.Value, culture, Parse(expression, ref index, length, null, false, true, Operator.FormatOperator), EnsureResult(result, expression, index));
                                        find = true;
                                        break;
                                    }
                            if (!find)
                                foreach (var aggregate in AggregateOperators)
                                    if (ParseKeywordAndEnsureNoResult(aggregate.Key, expression, ref index, length, result))
                                    {
                                        // Aggregates take one '(' group as their operand.
                                        result = new AggregateExpression(aggregate.Value, Parse(expression, ref index, length, '(', false, false));
                                        break;
                                    }
                        }
                    }
                    // A character that matched no rule while this scope has no value, such as a
                    // leading '%', is rejected here.
                    if (result == null)
                        throw new ExpressionException(ExpressionError.UnexpectedToken, expression, index);
                    // The operator belongs to an outer call: index is restored to before it and
                    // what has been parsed so far is returned.
                    if (!done)
                    {
                        index = previous;
                        break;
                    }
                    // Single-construct mode, used for the bracket group after a cast, arithmetic
                    // or aggregate keyword.
                    if (!multiple)
                        break;
                    previous = index;
                }
            }
            // An empty or blank input raises ExpressionExpected through the check on the result,
            // so it never returns null.
            return EnsureResult(result, expression, index);
        }

        public static Expression Parse(string expression, int index, int length)
        {
            // length is the exclusive end position, not a count: Parse(text, 2, 6) reads
            // characters 2 to 5; index is taken by value, so the caller's variable does not move.
            return Parse(expression, ref index, length, null);
        }

        public static Expression Parse(string expression)
        {
            return Parse(expression, 0, expression.Length);
        }

        public static object ParseAndEvaluate(string expression, object context, int index, int length)
        {
            // Parses anew on every call; nothing is cached, so evaluating the same text again
            // repeats the parse.
            return Parse(expression, index, length).Evaluate(context);
        }

        public static object ParseAndEvaluate(string expression, object context = null)
        {
            return ParseAndEvaluate(expression, context, 0, expression.Length);
        }
    }
}
