using System;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Core.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Tokenizes a text's content which is delimited by begin-end characters.
        /// For example:
        /// "[1][2][{3][4]" with delimiter characters "[" and "]" provides
        /// results { "1", "2", "{3", "4" }. Whitespace is ignored between tokens.
        /// </summary>
        /// <param name="begin">start delimiter char</param>
        /// <param name="end">end delimiter char</param>
        /// <returns>a tokenized enumerable</returns>
        public static string[] Tokenize(this string text, char begin, char end)
        {
            // Whitespace is skipped only when looking for delimiters; a token's substring keeps
            // its inner spaces.
            var result = new List<string>();
            var textLen = text.Length;
            var tokenDepth = 0;
            var tokenStart = 0;

            for (int i=0; i < textLen; i++)
            {
                var c = text[i];
                if (char.IsWhiteSpace(c))
                    continue;

                if (tokenDepth == 0)
                {
                    if (c == begin)
                    {
                        tokenDepth++;
                        tokenStart = i + 1;
                    }
                    else
                    {
                        // When a non-whitespace character sits outside any token, the whole input
                        // becomes one more result and scanning stops. For example, "abc" gives {
                        // "abc" }.
                        result.Add(text);
                        break;
                    }
                }
                else if (c == begin)
                {
                    tokenDepth++;
                }
                else if (c == end)
                {
                    tokenDepth--;
                    // Only the outermost pair closes a token, so "[a[b]]" gives { "a[b]" }. A
                    // token still open at the end is dropped.
                    if (tokenDepth == 0)
                        result.Add(text.Substring(tokenStart, i - tokenStart));                    
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Perform "token resolution" or placeholder replacement.
        /// For example: Hello, [id]! => Hello, Mr. Bean!
        /// due to resolver function placeholder provding that value for "id".
        /// </summary>
        /// <param name="begin">start delimiter char</param>
        /// <param name="end">end delimiter char</param>
        /// <param name="placeholder">function providing values for delimited placeholders</param>
        /// <returns>text with resolved values</returns>
        public static string Resolve(this string text, char begin, char end, Func<string, string> placeholder)
        {
            // Only top-level tokens are passed to placeholder, nested delimiters included in the
            // key. For example, "Hi [id]!" with id mapped to "Bob" gives "Hi Bob!".
            var tokenStart = 0;
            var textLen = text.Length;
            var result = new System.Text.StringBuilder(textLen);
            var tokenDepth = 0;

            for (int i = 0; i < textLen; i++)
            {
                var c = text[i];

                if (tokenDepth == 0 && c == begin)
                {
                    result.Append(text, tokenStart, i - tokenStart); // add this piece to result (which is a slice of the input text)
                    tokenDepth++;
                    tokenStart = i + 1;
                }
                else if (c == end)
                {
                    tokenDepth--;
                    if (tokenDepth == 0)
                    {
                        var tokenKey = text.Substring(tokenStart, i - tokenStart);
                        // placeholder is called once per token, left to right. Its return value is
                        // appended as is.
                        var tokenValue = placeholder(tokenKey);
                        result.Append(tokenValue);
                        tokenStart = i + 1;
                    }
                }
            }
            // tokenStart always points just past the last consumed token, so the literal tail is
            // copied once.
            result.Append(text, tokenStart, textLen - tokenStart); // add the remaining text to results.
            return result.ToString();
        }
    }
}
