/*
 * Result codes plus a parser for XRS replies. A reply is a ';'-separated list of key=value fields
 * that starts with "resp=". "resp=ack" means success; otherwise the "err" and "text" fields supply
 * the code and error text. Replies that do not start with "resp=", including empty ones, become
 * NoResponseFromXrs. The constructor that takes only a code is used for results XrsService
 * produces itself.
 */
using System.Collections.Generic;

using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Xrs.Source
{
  /// <summary>
  /// Several codes carry two names; values from 9001 up are the ones this code assigns itself (the
  /// parser's default err string "9999" equals Unknown).
  /// </summary>
  public enum XrsResponseCode : int
  {
    Success                    = 0,
    OK = Success,
    Other                      = 1,
    MissingParameter           = 2,
    NotLoggedIn                = 3,
    DriverNotLoggedInLogout = NotLoggedIn,
    TruckNotFound              = 4,
    NoLinkedTruck              = 5,
    NoPretripInspection        = 6,
    NoGpsData                  = 7,
    NotInHos                   = 8,
    AlreadyLoggedIn            = 9,
    DriverAlreadyLoggedIn = AlreadyLoggedIn,
    Busy                       = 10,
    NotSupported               = 11,
    NoPosttripInspection       = 12,
    LoginFailed                = 13,
    LogoutFailed               = 14,
    InvalidParameter           = 15,
    NotLoggedOut               = 16,
    InspectionCancelled        = 17,
    UserCancelled              = 18,
    UnsentEvents               = 19,
    ConfigError                = 20,
    NoConnect                  = 21,
    CantConnectToService = NoConnect,
    LoginInProgress            = 22,
    NotLoggedButSessionExists  = 23,
    DriverNotLoggedInActivate = NotLoggedButSessionExists,
    DiscoveryTimeout           = 24,
    InHos                      = 25,
    InKeypad                   = 26,
    NotOnOrOffDuty             = 27,
    InMotion                   = 28,
    CommandNotFound            = 29,

    XrsException      = 9001,
    XrsNotEnabled     = 9996,
    NotSentToXrs      = 9997,
    NoResponseFromXrs = 9998,
    Unknown           = 9999
  }

  public class XrsResponse
  {
    public string Cmd { get; set; }

    public XrsResponseCode ResponseCode { get; set; }
    public string ErrorText { get; set; }
    public string RawResponse { get; set; }

    // constructors
    public XrsResponse(string cmd, XrsResponseCode code)
    {
      Cmd          = cmd;
      ResponseCode = code;
      ErrorText    = "";
      RawResponse  = "";
    }

    /// <summary>
    /// RawResponse keeps the reply text, with null stored as an empty string.
    /// </summary>
    public XrsResponse(string cmd, string resp)
    {
      Cmd         = cmd;
      RawResponse = resp ?? "";

      // Only a reply that begins exactly with "resp=" is parsed. "resp=nak;err=3;text=Not logged
      // in" yields NotLoggedIn with that text. "resp=ack" yields Success and leaves ErrorText
      // unassigned.
      if (resp != null && resp.IndexOf("resp=") == 0)
      {
        BuildDataMap(resp);

        if (GetValue("resp") == "ack")
        {
          ResponseCode = XrsResponseCode.Success;
        }
        else
        {
          // A missing err field falls back to "9999", and a missing text field falls back to the
          // whole raw reply.
          ResponseCode = EnumUtil.Parse(GetValue("err", "9999"), XrsResponseCode.Success);
          ErrorText    = GetValue("text", resp);
        }
      }
      else
      {
        ResponseCode = XrsResponseCode.NoResponseFromXrs;

        if (string.IsNullOrEmpty(resp))
        {
          ErrorText = "No response from XRS";
        }
        else
        {
          ErrorText = resp;
        }
      }
    }

    /// <summary>
    /// Call this only on responses parsed from a "resp=" reply, because dataMap is created only
    /// there.
    /// </summary>
    public string GetValue(string key, string defaultValue = "")
    {
      return dataMap.TryGetValue(key, out var value) ? value : defaultValue;
    }

    private Dictionary<string, string> dataMap;

    /// <summary>
    /// Splits on ';' and then at the first '=', so "text=a=b" maps text to "a=b". Tokens without
    /// '=' are skipped. A key repeated within one reply makes Dictionary.Add throw.
    /// </summary>
    private void BuildDataMap(string resp)
    {
      dataMap = new Dictionary<string, string>();
      var tokens = resp.Split(';');
      foreach (var token in tokens)
      {
        var i = token.IndexOf("=");
        if (i >= 0)
        {
          var key = token.Substring(0, i);
          var val = token.Substring(i + 1);

          dataMap.Add(key, val);
        }
      }
    }
  }
}
