/*
 * Sends text commands to an XRS channel and turns the replies into XrsResponse objects. Each
 * public command builds a command name and optional ";key=value" data, then passes them to
 * StartMessageTask. StartMessageTask checks configuration and refuses to overlap with a pending
 * message. It records the message in a session map keyed by timestamp, sends it through the lazily
 * resolved IXrsManager, and removes the session afterwards. Cancel works on that same shared map.
 * Initialize connects the manager only when it is installed, supported, enabled and not yet
 * initialized.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

using Unity;
using GARVEVEX.Foundation.Core.Collections;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;

using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Xrs.Source;
using Ralbebex.Mobile.Xrs.Interfaces;
using System.Threading;


namespace Ralbebex.Mobile.Xrs.Services
{
  public class XrsService : IXrsService
  {
    [Dependency]
    public IUnityContainer Container { get; set; }

    [Dependency]
    public IConfiguration Config { get; set; }

    [Dependency]
    public ILoggerService Logger { get; set; }

    protected bool SilentLogin => true;

    /// <summary>
    /// Resolved from the container on first use and then cached, so later calls reuse the same
    /// manager instance.
    /// </summary>
    protected IXrsManager XrsManager => _xrsManager ?? (_xrsManager = Container.Resolve<IXrsManager>());
    private IXrsManager _xrsManager;

    public bool XrsSupported => XrsManager.XrsSupported;
    public bool XrsInstalled => XrsManager.XrsInstalled;
    public bool XrsEnabled => Config.XrsEnabled;

    public void Initialize()
    {
      if (XrsInstalled && XrsSupported && XrsEnabled && !XrsManager.IsInitialized)
      {
        XrsManager.Initialize(null);
      }
    }

    public async Task<XrsResponse> Ping()
    {
      var resp = await StartMessageTask("ping");
      return resp;
    }

    public async Task<XrsResponse> Login(string userId, string password)
    {
      // SilentLogin is always true, so user D1 with password abc gives
      // ";did=D1;mode=silent;pwd=abc;rememberdriver=0". The leading ';' is needed because
      // StartMessageTask appends the data directly after "cmd=login".
      var modeToken = SilentLogin ? ";mode=silent" : "";
      var data      = $";did={userId}{modeToken};pwd={password};rememberdriver=0";
      var resp      = await StartMessageTask("login", data, postProcessResp);
      return resp;

      // Runs on the parsed reply before the session is removed. A NotLoggedIn reply is reported as
      // Success with empty error text. An Other reply whose text is exactly "Already logged in."
      // is re-coded as AlreadyLoggedIn.
      void postProcessResp(XrsResponse xrsResp)
      {
        var code          = xrsResp.ResponseCode;
        var modifyErrResp = code == XrsResponseCode.NotLoggedIn;
        if (modifyErrResp)
        {
          xrsResp.ResponseCode = XrsResponseCode.Success;
          xrsResp.ErrorText    = "";
        }
        else if (xrsResp.ResponseCode == XrsResponseCode.Other && xrsResp.ErrorText == "Already logged in.")
        {
          xrsResp.ResponseCode = XrsResponseCode.AlreadyLoggedIn;
        }
      }
    }

    public async Task<XrsResponse> Logout()
    {
      // With SilentLogin true the interpolation adds nothing, so the command sent is just
      // "logout".
      var cmd  = $"logout{(SilentLogin ? null : ";mode=silent")}";
      var resp = await StartMessageTask(cmd);
      return resp;
    }

    public async Task<XrsResponse> Activate()
    {
      var resp = await StartMessageTask("activate");
      return resp;
    }

    public async Task<XrsResponse> ShowHosLogs()
    {
      var resp = await StartMessageTask("viewlog");
      return resp;
    }

    public void Cancel()
    {
      // Logs each pending command, then cancels and disposes its token source. The entries stay in
      // the map until StartMessageTask removes them.
      var sessions = sessionMap.GetValues();
      foreach (var sess in sessions)
      {
        Logger.Error("XRS cancel pending message: {0}", sess.Cmd);
        sess.TokenSource.Cancel();
        sess.TokenSource.Dispose();
      }
    }



    protected delegate void PostProcessResp(XrsResponse xrsReps);
    /// <summary>
    /// Pending messages, keyed by the local time at which StartMessageTask registered each one;
    /// Cancel reads the same map.
    /// </summary>
    protected class SessionMap : ConcurrentDictionary<System.DateTime, XrsMessageSession> { }
    protected SessionMap sessionMap = new SessionMap();


    protected async Task<XrsResponse> StartMessageTask(string cmd, string data = null, PostProcessResp postProcessResp = null)
    {
      // Stays MinValue until a session is registered, so if the failure happens earlier, the
      // removal in the catch block finds nothing.
      var timeStamp = DateTime.MinValue;
      try
      {
        if (!XrsEnabled)
        {
          return new XrsResponse(cmd, XrsResponseCode.XrsNotEnabled);
        }

        // A second message is not sent while one is pending: wait 250 ms once, and return
        // NotSentToXrs if the map is still not empty.
        if (sessionMap.Count > 0)
        {
          await Task.Delay(250);
          if (sessionMap.Count > 0)
          {
            return new XrsResponse(cmd, XrsResponseCode.NotSentToXrs);
          }
        }

        var cancelSource = new CancellationTokenSource();
        var cancelToken  = cancelSource.Token;
        var session      = new XrsMessageSession { Cmd = cmd, TokenSource = cancelSource };
        timeStamp        = DateTime.Now;

        sessionMap.TryAdd(timeStamp, session);
        cancelToken.ThrowIfCancellationRequested();

        // The data is appended with no separator, so "login" with ";did=D1" becomes
        // "cmd=login;did=D1".
        var msg = $"cmd={cmd}";
        if (data != null)
        {
          msg += $"{data}";
        }

        // The password is masked before the outgoing message is logged; the reply is logged
        // unchanged.
        Logger.Information($"XRS message: {CensorMsgForLogging(msg)}");
        var respMsg = XrsManager.SendMessage(msg);
        Logger.Information($"XRS resp: {respMsg}");
        var resp = new XrsResponse(cmd, respMsg);
        // The optional callback may rewrite the code and text before the caller sees the response.
        postProcessResp?.Invoke(resp);

        // Removing the entry by the same timestamp ends the session, which lets the next message
        // through the pending check above.
        if (sessionMap.TryRemove(timeStamp, out var sess))
        {
          sess.TokenSource.Dispose();
        }

        return resp;
      }
      catch (Exception e)
      {
        // Any exception from sending, parsing or post-processing is logged and the session is
        // cleaned up; the caller gets an XrsException response instead of an exception.
        Logger.Error(e, "XRS exception");
        if (sessionMap.TryRemove(timeStamp, out var failedSess))
        {
          failedSess.TokenSource.Dispose();
        }
        return new XrsResponse(cmd, XrsResponseCode.XrsException);
      }
    }

    /// <summary>
    /// Replaces the value after the first ";pwd=" with "*REMOVED*" and keeps whatever follows.
    /// "cmd=login;pwd=abc;rememberdriver=0" becomes "cmd=login;pwd=*REMOVED*;rememberdriver=0".
    /// When no ';' follows, everything after "pwd=" is dropped.
    /// </summary>
    private string CensorMsgForLogging(string msg)
    {
      const string pwdToken = ";pwd=";

      var i = msg.IndexOf(pwdToken);
      if (i >= 0)
      {
        i += pwdToken.Length;
        var j = msg.IndexOf(";", i);
        var masked = msg.Substring(0, i) + "*REMOVED*";
        if (j > i)
        {
          masked += msg.Substring(j);
        }

        return masked;
      }

      return msg;
    }

  }
}
