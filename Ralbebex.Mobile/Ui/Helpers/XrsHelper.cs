/*
 * Drives an external XRS service from the UI through an injected IXrsService, showing toasts and
 * warning dialogs with the outcome. Every action first checks XrsEnabled, which needs the service
 * to report supported, installed and enabled. Ping, Activate, ShowHosLogs, Login and Logout are
 * async void: they await the service, then pass the response through ValidateMessageSent, which
 * shows a not-sent warning and stops when the service could not be reached. Ping, Activate and
 * ShowHosLogs then hand the response to the caller's callback or a default handler. All dialogs
 * are raised on the main thread because responses can arrive on other threads.
 */
using System;
using System.Threading.Tasks;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Dialogs;
using Xamarin.Forms;
using Ralbebex.Mobile.Xrs.Interfaces;
using Unity;
using Ralbebex.Mobile.Xrs.Source;

namespace Ralbebex.Mobile.Ui.Helpers
{
  public class XrsHelper
  {
    [Unity.Dependency]
    public IUnityContainer Container { get; set; }

    [Unity.Dependency]
    public IConfiguration Config { get; set; }

    [Unity.Dependency]
    public ILoggerService Logger { get; set; }

    [Unity.Dependency]
    public IXrsService XrsService { get; set; }

    /// <summary>
    /// Read from the service on every access, so a change in the service state shows up on the next
    /// call.
    /// </summary>
    public bool XrsEnabled
    {
      get
      {
          return XrsService.XrsSupported && XrsService.XrsInstalled && XrsService.XrsEnabled;
      }
    }

    public void Initialize()
    {
      if(XrsEnabled)
      {
        // Started on the thread pool and not awaited, so Initialize returns at once and any
        // failure in the task is not observed here.
        var t = Task.Factory.StartNew(() => XrsService.Initialize());
      }
    }

    public void Cancel()
    {
      if(XrsEnabled)
      {
        XrsService.Cancel();
      }
    }

    public async void Ping(Action<XrsResponse> callback = null)
    {
      if(XrsEnabled)
      {
        var resp = await XrsService.Ping();
        if(ValidateMessageSent(resp))
        {
          if(callback == null)
          {
            // Without a callback the response goes to ProcessPingResp, which reports success or
            // failure in a warning dialog.
            callback = ProcessPingResp;
          }

          callback(resp);
        }
      }
    }

    public async void Activate(Action<XrsResponse> callback = null)
    {
      if(XrsEnabled)
      {
        var resp = await XrsService.Activate();
        if(ValidateMessageSent(resp))
        {
          if(callback == null)
          {
            callback = ProcessActivateResp;
          }

          callback(resp);
        }
      }
    }

    public async void ShowHosLogs(Action<XrsResponse> callback = null)
    {
      if (XrsEnabled)
      {
        var resp = await XrsService.ShowHosLogs();
        if (ValidateMessageSent(resp))
        {
          if (callback == null)
          {
            // Without a callback the response is handled by ProcessActivateResp, so its activation
            // warnings apply to this call too.
            callback = ProcessActivateResp;
          }

          callback(resp);
        }
      }
    }

    public async void Login(Action<XrsResponse> callback = null, bool fromMenu = false)
    {
      if(XrsEnabled)
      {
        // Credentials come from the configured device info.
        var driver = Config.DeviceInfo.DriverId;
        var password = Config.DeviceInfo.DriverPassword;
        if(string.IsNullOrEmpty(password))
        {
          // Arbitrary password, so we can try to login anyway.
          password = "???";
        }

        var resp = await XrsService.Login(driver, password);
        // Passes a login-specific not-sent message instead of the generic one.
        if(ValidateMessageSent(resp, "XRS_LoginNotSentWarning"))
        {
          if(resp.ResponseCode == XrsResponseCode.OK)
          {
            // When opened from the menu, fromMenu makes ShowToast use a warning dialog rather than
            // a toast.
            ShowToast("XRS_LoginStarted", fromMenu);
          }
          else if(resp.ResponseCode == XrsResponseCode.DriverAlreadyLoggedIn)
          {
            ShowToast("XRS_DriverAlreadyLoggedIn", fromMenu);
          }
          else
          {
            // Any other code is shown with its numeric value as message data.
            ShowWarning("XRS_LoginFailed", ((int)resp.ResponseCode).ToString());
          }

          callback?.Invoke(resp);
        }
      }
      else if(XrsService.XrsEnabled && XrsService.XrsSupported && !XrsService.XrsInstalled)
      {
        new WarningDialog()
        {
          Message = "XRS_NotInstalled",
        }.Show();
      }
    }

    public async void Logout(Action<XrsResponse> callback = null, bool fromMenu = false)
    {
      if(XrsEnabled)
      {
        var resp = await XrsService.Logout();

        if(ValidateMessageSent(resp, "XRS_LogoutNotSentWarning"))
        {
          if(resp.ResponseCode == XrsResponseCode.OK)
          {
            // The OK toast is shown as a toast even from the menu, since fromMenu is not passed
            // here.
            ShowToast("XRS_LogoutStarted");
          }
          else if(resp.ResponseCode == XrsResponseCode.DriverNotLoggedInLogout)
          {
            ShowToast("XRS_DriverNotLoggedIn", fromMenu);
          }
          else
          {
            // Failed logouts are also logged with the response code before the warning is shown.
            Logger.Warning("XRS logout failed: {0}", resp.ResponseCode);
            ShowWarning("XRS_LogoutError", ((int)resp.ResponseCode).ToString());
          }
        }
      }
    }

    public void ShowXrsOptionsMenu()
    {
      var dlg = new PopupListDialog()
      {
        Title = "XRS_MenuTitle",
        Sort = false,
      };
      dlg.AddOption("XRS_ActivateLabel", () => Activate(), false);
      dlg.AddOption("XRS_ShowHOSLabel", () => ShowHosLogs(), false);
      dlg.AddOption("XRS_LoginLabel", () => Login(null, true), false);
      dlg.AddOption("XRS_LogoutLabel", () => Logout(null, true), false);
      // Ping gets ProcessPingResp explicitly, which is the same handler it would use by default.
      dlg.AddOption("XRS_PingLabel", () => Ping(ProcessPingResp), false);
      dlg.Show();
    }

    protected void ProcessPingResp(XrsResponse resp)
    {
      // Marshals to the main thread before checking the code; ShowWarning then queues the dialog
      // again.
      Device.BeginInvokeOnMainThread(() =>
      {
        if(resp.ResponseCode == XrsResponseCode.OK)
        {
          ShowWarning("XRS_PingSuccess");
        }
        else
        {
          ShowWarning("XRS_PingFailed", ((int)resp.ResponseCode).ToString(), resp.ErrorText);
        }
      });
    }

    protected void ProcessActivateResp(XrsResponse resp)
    {
      // OK produces no dialog; only the not-logged-in code and other failures are reported.
      if(resp.ResponseCode == XrsResponseCode.DriverNotLoggedInActivate)
      {
        ShowWarning("XRS_MustBeLoggedInWarning");
      }
      else if(resp.ResponseCode != XrsResponseCode.OK)
      {
        ShowWarning("XRS_ActivationFailed", ((int)resp.ResponseCode).ToString());
      }
    }

    protected void ShowToast(string message, bool showAsDialog = false)
    {
      if (showAsDialog)
      {
        ShowWarning(message);
      }
      else
      {
        Device.BeginInvokeOnMainThread(() =>
        {
          var toastDlg = new Toast()
          {
            Message = message,
          };
          toastDlg.Show();
        });
      }
    }

    /// <summary>
    /// Validates whether service could send the message or not. If not a warnings will be shown.
    /// <para></para>
    /// Message not sent is not the same as an error response. The message wasn't sent indicated
    /// the communication between the app and the XRS service is not happening. The Error response
    /// is the reply of data/error from XRS to Geotab. Geotab errors are handled in the code in the
    /// parameter callback of the call to XRS.
    /// </summary>
    /// <param name="resp">The response object of the XRS call.</param>
    /// <returns>True if it could send the message, false otherwise.</returns>
    protected bool ValidateMessageSent(XrsResponse resp, string notSentMessage = null)
    {
      // Only CantConnectToService counts as not sent; every other code, errors included, returns
      // true and is left to the caller.
      var ok = resp.ResponseCode != XrsResponseCode.CantConnectToService;
      if(!ok)
      {
        ShowWarning(notSentMessage ?? "XRS_GenericNotSentWarning");
      }

      return ok;
    }

    protected void ShowWarning(string message, params string[] data)
    {
      Device.BeginInvokeOnMainThread(() =>
      {
        var warningDlg = new WarningDialog()
        {
          Message = message,
          MessageData = data,
        };
        warningDlg.Show();
      });
    }
  }
}
