/*
 * Extracts a line number, or a purpose and customer number, from a barcode using
 * semicolon-separated fixed-width formats. Each format uses L, P and C for line number, purpose
 * and customer, ? for ignored characters and a trailing * for any rest, and becomes an anchored
 * regex with named groups. Parse rebuilds the two static maps only when the requested format
 * differs from the last one, then returns the first matching pattern's groups.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Interfaces;

namespace Ralbebex.Mobile.Ui.Util
{
  public static class T2020BarcodeParser
  {
    private const string RG_CUSTOMER = "Customer";
    private const string RG_PURPOSE = "Purpose";
    private const string RG_BARCODE = "Barcode";
    private const string RG_OTHER = "Other";
    private const char BF_LINE_NUMBER = 'L';
    private const char BF_CUSTOMER = 'C';
    private const char BF_PURPOSE = 'P';
    private const char BF_WILD_CARD = '?';
    private const char BF_VAR_LENGTH = '*';

    /// <summary>
    /// The format string the two maps were last built from; Parse compares against it to decide
    /// whether to rebuild.
    /// </summary>
    private static string barcodeFormat = string.Empty;
    private static PatternMap lineNumPatterns = new PatternMap();
    private static PatternMap purpCustPatterns = new PatternMap();

    protected class PatternMap : Dictionary<string, string>
    {
    }

    public static T2020BarcodeParserResult ParseLineNumber(string barcode, string format = null)
    {
      return Parse(lineNumPatterns, barcode, format);
    }

    public static T2020BarcodeParserResult ParsePurposeOrCustomer(string barcode, string format = null)
    {
      return Parse(purpCustPatterns, barcode, format);
    }

    private static ILoggerService Logger => Resolver.Resolve<ILoggerService>();

    /// <summary>
    /// Walks one step past the end, closing a run whenever the character changes; each letter-code
    /// run becomes a group of exactly that many characters. For example "LLL??P" gives
    /// ^(?&lt;Barcode&gt;.{3})(?&lt;Other&gt;.{2})(?&lt;Purpose&gt;.{1})$. An unknown character or
    /// a misplaced * logs a warning and returns an empty string, which Init rejects.
    /// </summary>
    private static string ConvertPatternToRegex(string pattern)
    {
      StringBuilder result = new StringBuilder();
      char prevChar = '\0';
      int charCount = 0;
      for (int i = 0; i <= pattern.Length; i++)
      {
        char newChar = i == pattern.Length ? '\0' : pattern[i];
        if (newChar != prevChar && prevChar != '\0')
        {
          string regGroup = null;
          switch (prevChar)
          {
            case BF_CUSTOMER:
              regGroup = RG_CUSTOMER;
              break;
            case BF_LINE_NUMBER:
              regGroup = RG_BARCODE;
              break;
            case BF_PURPOSE:
              regGroup = RG_PURPOSE;
              break;
            case BF_WILD_CARD:
              regGroup = RG_OTHER;
              break;
            case BF_VAR_LENGTH:
              // Reached when a run of * ends, so it passes only at the pattern end with a run of
              // one: "CC*" gives ^(?<Customer>.{2}).*$, while "CC**" and "C*C" are rejected.
              if (i != pattern.Length || charCount > 1)
              {
                LogWarning("Var length char '*' must be last char", pattern);
                return string.Empty;
              }
              break;
            default:
              LogWarning(string.Format("Incorrect character '{0}'", prevChar), pattern);
              return string.Empty;
          }
          if (regGroup != null)
          {
            string partial = string.Format("(?<{0}>.{{{1}}})", regGroup, charCount);
            // Reset to 1, not 0, because the current character already starts the next run.
            charCount = 1;
            result.Append(partial);
          }
          else
          {
            result.Append(".*");
          }
        }
        else
        {
          charCount++;
        }
        prevChar = newChar;
      }
      return "^" + result.ToString() + "$";
    }

    private static void LogWarning(string msg, string pattern)
    {
      Logger.Warning($"BarcodeParser -- {msg} in barcode format \"{pattern}\"");
    }

    private static void LogError(string msg, string pattern)
    {
      Logger.Error($"BarcodeParser -- {msg} in barcode format \"{pattern}\"");
    }

    /// <summary>
    /// Splits on semicolons, drops empty and repeated entries, and files each convertible pattern:
    /// L into the line-number map, P or C into the other; a pattern with both or neither is logged
    /// and dropped.
    /// </summary>
    private static void Init(string format)
    {
      Logger.Information($"BarcodeParser -- format: '{format}'");

      lineNumPatterns.Clear();
      purpCustPatterns.Clear();
      // Distinct keeps Add from throwing on a repeated pattern, since the pattern is the key.
      format.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries)
          .Distinct()
          .ForEach(pattern =>
          {
            string patRegx = ConvertPatternToRegex(pattern);
            if (!string.IsNullOrEmpty(patRegx))
            {
              bool hasLineNum = HasChar(pattern, BF_LINE_NUMBER);
              bool hasPurpOrCust = HasChar(pattern, BF_PURPOSE) || HasChar(pattern, BF_CUSTOMER);
              if (hasLineNum && hasPurpOrCust)
              {
                LogError($"cannot combine line number and purpose/customer patterns", pattern);
              }
              else if (hasLineNum)
              {
                lineNumPatterns.Add(pattern, patRegx);
              }
              else if (hasPurpOrCust)
              {
                purpCustPatterns.Add(pattern, patRegx);
              }
              else
              {
                LogError("invalid pattern", pattern);
              }
            }
          });
      // Recorded after the maps are filled, so later calls with the same format skip Init.
      barcodeFormat = format;
    }

    private static bool HasChar(string str, char ch)
    {
      return str.IndexOf(ch) >= 0;
    }

    /// <summary>
    /// A null format falls back to the configured one. Init refills the same static map passed in,
    /// so the loop sees the new patterns; the first regex matching the whole barcode wins, and null
    /// means none did.
    /// </summary>
    private static T2020BarcodeParserResult Parse(PatternMap patterns, string barcode, string format = null)
    {
      if (format == null)
      {
        format = Resolver.Resolve<IConfiguration>().BarcodeFormats;
      }
      if (!barcodeFormat.Equals(format))
      {
        Init(format);
      }
      if (patterns.Any())
      {
        foreach (KeyValuePair<string, string> pattern in patterns)
        {
          string regex = pattern.Value;
          Match match = Regex.Match(barcode, regex);
          if (match?.Success == true)
          {
            return new T2020BarcodeParserResult
            {
              CustomerNumber = GetMatchValue(match, RG_CUSTOMER),
              Purpose = GetMatchValue(match, RG_PURPOSE),
              LineNumber = GetMatchValue(match, RG_BARCODE)
            };
          }
          else
          {
            Logger.Debug($"BarcodeParser -- Unable to parse barcode \"{barcode}\" for format \"{pattern.Key}\"");
          }
        }
      }
      return null;
    }

    /// <summary>
    /// A group absent from the pattern is not successful, so a line-number result leaves Purpose
    /// and CustomerNumber null; any exception also yields null.
    /// </summary>
    private static string GetMatchValue(Match match, string namedGroup)
    {
      try
      {
        Group group = match.Groups[namedGroup];
        if (group.Success)
        {
          return group.Captures[0].Value;
        }
      }
      catch { }
      return null;
    }
  }

  public class T2020BarcodeParserResult
  {
    public string Purpose;
    public string CustomerNumber;
    public string LineNumber;
  }
}
