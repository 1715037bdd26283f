/*
 * Evaluates a small boolean language made of true, false, and, or, '!' and parentheses. Tokenizer
 * turns the text into a token list, and Parser walks that list once through a single shared
 * enumerator, with Parse and ParseBoolean calling each other for groups and operands. Operators
 * are applied strictly left to right with no precedence between them, so "true or false and false"
 * is read as (true or false) and false, which is false. A failure surfaces as an Exception whose
 * inner chain records each layer it passed through.
 */
using UnityExt = GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Text;
using Unity;

namespace Ralbebex.Mobile.Routing.Model.Scripts {
    public static class BoolEvalUtil {
        public static bool Evaluate(string inputCondition) {
            Tokenizer tokenizer = new Tokenizer(inputCondition);
            IEnumerable<Token> tokens = tokenizer.Tokenize();

            // The parser goes through BuildUp on the container resolved from UnityExt.Resolver
            // before Parse reads the tokens.
            var parser = UnityExt.Resolver.Resolve<Unity.IUnityContainer>().BuildUp<Parser>(new Parser(tokens));
            return parser.Parse();
        }
    }

    public class Token
    {
        public TokenType TokenType;

        public Token(TokenType tokentype)
        {
            TokenType = tokentype;
        }
    }

    /// <summary>
    /// Reads the text through a StringReader and skips whitespace. Each '!', '(' and ')' becomes
    /// one token, and each run of letters becomes one keyword token. Digits or any other symbol
    /// stop tokenizing with an error.
    /// </summary>
    internal class Tokenizer
    {
        private readonly System.IO.StringReader _reader;
        private string _text;

        public Tokenizer(string text)
        {
            _text = text;
            _reader = new System.IO.StringReader(text);
        }

        public IEnumerable<Token> Tokenize()
        {
            List<Token> result = new List<Token>();

            try
            {
                while (_reader.Peek() != -1)
                {
                    // At the end of the text Peek returns -1, and cast to char that value is not
                    // whitespace, so this loop stops there and the check below ends the outer
                    // loop.
                    while (Char.IsWhiteSpace((char)_reader.Peek()))
                        _reader.Read();

                    if (_reader.Peek() == -1)
                        break;

                    switch ((char)_reader.Peek())
                    {
                        // ! not
                        case '!':
                            result.Add(new Token(TokenType.NegativeToken));
                            _reader.Read();
                            break;
                        case '(':
                            result.Add(new Token(TokenType.OpenParenthesisToken));
                            _reader.Read();
                            break;
                        case ')':
                            result.Add(new Token(TokenType.CloseParenthesisToken));
                            _reader.Read();
                            break;
                        default:
                            if (Char.IsLetter((char)_reader.Peek()))
                            {
                                // ParseKeyWord consumes the whole run of letters, so no Read is
                                // needed here.
                                Token ops = ParseKeyWord();
                                result.Add(ops);
                                break;
                            }

                            var remaining = _reader.ReadToEnd() ?? string.Empty;
                            
                            // The position is the index of the offending character. For "true &
                            // false", remaining is "& false" (7 chars), so the position is 12 - 7
                            // = 5.
                            throw new Exception(string.Format("Unknown grammar found at position {0} : '{1}'", _text.Length - remaining.Length, remaining));
                    }
                }
            }
            catch(Exception ex)
            {
                throw new Exception("Tokenizer -- ", ex);
            }

            return result;
        }

        /// <summary>
        /// Collects consecutive letters and maps them, lowercased, to a keyword token, so "TRUE"
        /// gives TrueToken. An unknown word such as "maybe" gives EmptyToken rather than an error.
        /// </summary>
        private Token ParseKeyWord()
        {
            StringBuilder identifier = new StringBuilder();

            try
            {
                while (Char.IsLetter((char)_reader.Peek()))
                    identifier.Append((char)_reader.Read());

                switch (identifier.ToString().ToLower())
                {
                    case "true":
                        return new Token(TokenType.TrueToken);
                    case "false":
                        return new Token(TokenType.FalseToken);
                    case "and":
                        return new Token(TokenType.AndToken);
                    case "or":
                        return new Token(TokenType.OrToken);
                }

                return new Token(TokenType.EmptyToken);
            }
            catch (Exception ex)
            {
                throw new Exception("Tokenizer -- ", ex);
            }
        }
    }

    /// <summary>
    /// Every method reads and advances the same enumerator position. Once the list is exhausted,
    /// Current is null, and that is how the loops detect the end.
    /// </summary>
    internal class Parser
    {
        private readonly IEnumerator<Token> _tokens;

        public Parser(IEnumerable<Token> tokens)
        {
            _tokens = tokens.GetEnumerator();
            // Advancing once makes Current the first token. For an empty list Current stays null,
            // and Parse returns false.
            _tokens.MoveNext();
        }

        public bool Parse()
        {
            try
            {
                // Every path through this body breaks, returns or throws, so each call reads one
                // expression. Inside a group that expression stops at the ')' that ParseBoolean
                // then consumes.
                while (_tokens.Current != null)
                {
                    bool negative = false;

                    // Only a single leading '!' is consumed here. A further '!' is handled by
                    // ParseBoolean.
                    if (_tokens.Current.TokenType == TokenType.NegativeToken)
                    {
                        _tokens.MoveNext();
                        negative = true;
                    }
                    else if (_tokens.Current.TokenType == TokenType.EmptyToken)
                    {
                        // An unknown word ends parsing with false and does not advance.
                        break;
                    }

                    bool state = ParseBoolean();
                    
                    if (negative)
                        state = !state;

                    if (_tokens.Current != null)
                    {
                        // The right operand is parsed before it is combined, so its tokens are
                        // consumed even where && or || would not need its value.
                        while (_tokens.Current != null && (_tokens.Current.TokenType == TokenType.AndToken || _tokens.Current.TokenType == TokenType.OrToken))
                        {
                            var token = _tokens.Current;
                            // MoveNext is false when the operator is the last token, so "true and"
                            // fails here.
                            if (!_tokens.MoveNext())
                                throw new Exception("Missing expression after operand");

                            var rightState = ParseBoolean();

                            if (token.TokenType == TokenType.AndToken)
                                state = state && rightState;
                            else
                                state = state || rightState;
                        }
                    }
                    // A token that is neither and nor or, such as ')', ends the expression and is
                    // left for the caller.
                    return state;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw new Exception("Parse exception : -- ",ex);
            }
        }

        /// <summary>
        /// Reads one operand: a literal, a parenthesised group, a '!' applied to one operand, or,
        /// for anything else, a nested Parse call.
        /// </summary>
        private bool ParseBoolean()
        {
            try
            {
                if (_tokens.Current.TokenType == TokenType.TrueToken || _tokens.Current.TokenType == TokenType.FalseToken)
                {
                    var token = _tokens.Current;
                    _tokens.MoveNext();

                    if (token.TokenType == TokenType.TrueToken)
                        return true;

                    return false;
                }
                else if (_tokens.Current.TokenType == TokenType.OpenParenthesisToken)
                {
                    _tokens.MoveNext();

                    // If a group is never closed, Current is null after Parse, and the check below
                    // throws; that exception is wrapped like the others.
                    bool state = Parse();

                    if (_tokens.Current.TokenType != TokenType.CloseParenthesisToken)
                        throw new Exception("Exprecting Closing Parenthesis");

                    _tokens.MoveNext();

                    return state;
                }
                else if (_tokens.Current.TokenType == TokenType.CloseParenthesisToken)
                    throw new Exception("Unexpected Closing Parenthesis");
                else if (_tokens.Current.TokenType == TokenType.NegativeToken)
                {
                    _tokens.MoveNext();
                    // Each '!' is handled by one recursive call, so "!!true" reduces to true.
                    return !ParseBoolean();
                }

                return Parse();
            }
            catch(Exception ex)
            {
                throw new Exception("Parse Boolean Exception -- ",ex);
            }
        }
    }
}
