/*
 * Provides the Android side of platform actions that shared code calls: dialling with
 * confirmation, version and device names, scan beeps, emailing logs, launching the external HOS
 * app, and broadcasting files to other installed apps. Most collaborators are looked up through
 * the resolver or the injected container at the moment of use rather than stored. Log sending
 * packs receipts and logs into zip archives and hands the result to a mail chooser through a
 * FileProvider URI. File broadcasts go only to receivers that pass a configurable package
 * whitelist and hold a given permission, and each such receiver gets read access to every shared
 * URI.
 */
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.Support.V4.Content;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Controls.Interfaces;
using System;
using System.Linq;
using System.Collections.Generic;
using Android.Content.Res;
using Ralbebex.Mobile.Android.Ui.Helpers;
using Ralbebex.Mobile.Android.Ui.Services;
using Ralbebex.Mobile.Core.Constants;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.Core.Services;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Persistence;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.UiControls;
using Unity;
using GARVEVEX.Foundation.Ui.Dialogs;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Scanning.Droid;
using GARVEVEX.Foundation.Scanning.Droid.Constants;
using GARVEVEX.Foundation.Scanning.Enums;
using GARVEVEX.Foundation.Scanning.Interfaces;
using System.IO;
using GARVEVEX.Foundation.Core.UnityExt;
using System.Reflection;
using GARVEVEX.Foundation.Core.Utils;
using Android.OS;
using Plugin.Media.Abstractions;
using Android.Util;

namespace Ralbebex.Mobile.Android.Ui.Services
{
    public class AndroidPlatformSpecificService : IPlatformSpecificService
    {
        /// <summary>
        /// Builds the mail body and the subject for SendLogs.
        /// </summary>
        private MailTemplateUtil MailUtil = new MailTemplateUtil();

        /// <summary>
        /// One tone generator per service instance. InitializeItemSounds changes its
        /// AggressiveTones setting, which all later beeps share.
        /// </summary>
        private MLToneGenerator toneGenerator = new MLToneGenerator();

		[Dependency]
		public IUnityContainer Container { get; set; }

        private ILoggerService Logger => Resolver.Resolve<ILoggerService>();
		private ILocalizationService Localization => Resolver.Resolve<ILocalizationService>();
		private IPlatformService PlatformService => Resolver.Resolve<IPlatformService>();

		public void CallNumber(string number)
		{         
            // The number is dialled through the platform service only if the user confirms.
            var confirmDlg = new ConfirmationDialog
            {
                Title = "Common_CallTitle",
                Message = "Common_CallMessage",
                MessageData = number,
                OkText = "Common_Call",
                OnOk = () => PlatformService.CallNumber(number)
            };

            confirmDlg.Show();
		}

	    public string GetDeviceName()
	    {
	        return DeviceNameUtil.GetDefaultDeviceName();
	    }

        public string MLVersionFull()
        {
            try
            {
                var versionName = global::Android.App.Application.Context.PackageManager
                    .GetPackageInfo(global::Android.App.Application.Context.PackageName, 0).VersionName;
                // A null or empty version name becomes an empty string, and a failed package
                // lookup returns a fixed placeholder instead of throwing.
                return !string.IsNullOrEmpty(versionName) ? versionName : string.Empty;
            }
            catch (Exception)
            {
                return "some version";
            }
        }

		public void InitializeItemSounds(bool aggressiveTones)
		{
            toneGenerator.AggressiveTones = aggressiveTones;
		}

		public void GoodBeep(bool aggressive = false)
		{
			toneGenerator.GoodTone(aggressive);
		}

		public void BadBeep(bool aggressive = false)
		{
            toneGenerator.BadTone(aggressive);
		}

		public void CompleteBeep()
		{
            toneGenerator.CompleteTone();
		}

		public void SendLogs(ToastAction toast = null)
        {
			Logger.Information("Packaging current log");

            Logger.ForceRollOver();
            var fileSystemService = Resolver.Resolve<IMLFileSystemService>();
            var fileService = Resolver.Resolve<IFileService>();

            var receiptPrintDir = fileSystemService.GetReceiptPrintPath();
            var receiptZipFile =  receiptPrintDir + "/ReceiptArchive.zip";
            // Deleting the previous zip before listing the folder keeps it out of the new receipt
            // archive.
            File.Delete(receiptZipFile); // old zip leftover
            var receipts = Directory.GetFiles(receiptPrintDir).ToList();
            var hasReceipts = receipts.Count > 0;
		    // Attachment budget in bytes: 15 × 1024 × 1024 = 15,728,640.
		    var maxAttachmentSize = 15*1024*1024; // 15MB limit, 2020-10-28
		    if (hasReceipts)
		    {
                fileService.PackFiles(receiptZipFile, receipts, 7864320, true);
                // The receipt archive's size is subtracted from the budget. For example, a
                // 2,000,000 byte receipt zip leaves 13,728,640 bytes for the log pack.
                maxAttachmentSize -= fileService.ReadFileContent(receiptZipFile).Length;
		    }

            // Without receipts the full budget goes to the log pack, and its zip alone becomes the
            // attachment.
            var zipPath = Logger.PackLogFiles(maxAttachmentSize); // logs are compressed

            var archivePath = zipPath; // setting default attachment

            if (hasReceipts)
            {
                // packing receipts and logs together
                var receiptAndLogsZipPath = receiptPrintDir + "AndLogs.zip";
                File.Delete(receiptAndLogsZipPath); // delete old zip (3 min anr)
                List<string> paths = new List<string> { zipPath, receiptZipFile };
                fileService.PackFiles(receiptAndLogsZipPath, paths, 0, true);
                archivePath = receiptAndLogsZipPath;
            }

            string userName = MLVersionFull();
            // Stays empty when no route is registered or the route resolves to null.
            var routeId = ""; 
            if (Container.IsRegistered<IRoute>())
            {
                var route = Container.ResolveOrNull<IRoute>();     
                if (route != null)
                {
                    routeId = route.RouteId; 
                }
            }
            var subject = String.Empty;
            var mailTemplate = GetMailTemplate();
            var environment = Container.Resolve<IApplicationInfo>().Environment;
            // The subject comes back through the ref parameter, and the HTML body is the return
            // value.
            var mailContent = MailUtil.CreateLogMessageMailContent(routeId, mailTemplate, userName, ref subject);
            Logger.Information("New log created, old sent via mail");

            var emailIntent = new Intent(Intent.ActionSend);
            emailIntent.SetType("text/plain"); 
            emailIntent.PutExtra(Intent.ExtraEmail, new[] { "app-logs@support.example" });
            emailIntent.PutExtra(Intent.ExtraSubject, subject);
            // The HTML body is converted to styled text for the mail app.
            emailIntent.PutExtra(Intent.ExtraText, global::Android.Text.Html.FromHtml(mailContent));
            var activity = (global::Android.App.Activity) Container.Resolve<Context>();

            // The authority must match the FileProvider declared for the package; only then can
            // the archive be shared as a content URI.
            var authority = global::Android.App.Application.Context.PackageName + ".fileprovider";
            var archieveUri = FileProvider.GetUriForFile(activity, authority, new Java.IO.File(archivePath));

            emailIntent.PutExtra(Intent.ExtraStream, archieveUri);

            // A chooser lets the user pick the sending app, so nothing is sent until the user
            // chooses one.
            Container.Resolve<Context>().StartActivity(
                Intent.CreateChooser(emailIntent, Localization.GetString("Common_PickSendApp")));
        }

        private string GetMailTemplate() {
            try {
                // If the embedded template cannot be read, the exception message is logged and a
                // plain notice text is used as the template.
                return ResourceLoader.GetEmbeddedResourceString("MailTemplate.htm", Assembly.GetExecutingAssembly());
            }
            catch (Exception ex) {
                Logger.Warning(ex.Message);
                return "Mail template was not loaded";
            }
        }

        public void CloseMLX()
        {
            // The tracking service is stopped before the app is closed.
            Container.Resolve<Ralbebex.Mobile.GlympseInterfaces.IGlympseService>()?.Stop();

            PlatformService?.CloseApp();
        }

        public void OpenHOSApplication(string action = null, Dictionary<string, string> args = null)
        {
            Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_HOS);

            var listOfPkgNames = new List<string> { 
                "com.ralbebex.smartfleet",
                "com.calneno.smartfleet"
            };

            // put package name from configuration to front of the list

            var cfgHOSPkgName = Container.Resolve<IConfiguration>().HOSPackageName.Trim();
            // The configured package goes first only when it is non-empty and not already listed.
            // The comparison is exact and case-sensitive, so a configured default package keeps
            // its usual place in the list.
            if (!string.IsNullOrEmpty(cfgHOSPkgName) && listOfPkgNames.All(p => !String.Equals(p, cfgHOSPkgName))) {
                listOfPkgNames.Insert(0, cfgHOSPkgName);
            }

            var isOpened = false;
            
            // The first package that has a launch intent is started, and the loop stops. Packages
            // that are not installed, or that throw, are logged and skipped.
            foreach(var pkgName in listOfPkgNames)
            {
                try
                {
                    Logger.Information("Opening HOS application, package name: \"" + pkgName + "\"");
                   
                    global::Android.Content.Intent intent = global::Android.App.Application.Context
                        .ApplicationContext.PackageManager.GetLaunchIntentForPackage(pkgName);

                    if (intent == null) {
                        Logger.Warning("No HOS application with package name: \"" + pkgName + "\" installed on this device");
                        continue;
                    }

                    if (!String.IsNullOrEmpty(action))
                    {
                        // The optional action goes in the ACTION extra, and each argument pair
                        // becomes its own string extra.
                        intent.PutExtra("ACTION", action);
                    }

                    if (args != null)
                    {
                        foreach (KeyValuePair<string, string> kvp in args)
                        { 
                            intent.PutExtra(kvp.Key, kvp.Value);
                        }
                    }
                 
                    Container.Resolve<Context>().StartActivity(intent);

                    isOpened = true;

                    break;
                }
                catch
                {
                    Logger.Error($"Unable to open HOS application, package name: \"" + pkgName + "\"");
                    continue;
                }
            }

            // Total failure is reported only by a log entry; callers get no result.
            if (!isOpened)
            {
                Logger.Error("Unable to run HOS application");
            }
        }

        public void DisableAnimationsTemporary()
        {
        }

        public bool NetworkIsConnected()
        {
            return PlatformService.IsNetworkConnected;
        }

        public void BroadcastPaymentMessage(List<string> files)
        {
            // Each broadcast kind names the permission a receiver must hold; status messages and
            // arrive-stop messages share one permission.
            BroadcastFileIntent(BroadcastServiceActions.PaymentCustomerCompletedIntentAction, files, "com.ralbebex.mobilelink.PAYMENT_CUSTOMER_COMPLETED");
        }

        public void BroadcastStatusMessage(BroadcastServiceActions action, List<string> files)
        {
            BroadcastFileIntent(action, files, "com.ralbebex.mobilelink.RECEIVE_STOP_STATUS");
        }

        public void BroadcastArriveStopMessage(BroadcastServiceActions action, List<string> files)
        {
            BroadcastFileIntent(action, files, "com.ralbebex.mobilelink.RECEIVE_STOP_STATUS");
        }

        private void BroadcastFileIntent(BroadcastServiceActions action, List<string> files, string permission)
        {
            Context ctx = global::Android.App.Application.Context.ApplicationContext;
            string mlNamespace = global::Android.App.Application.Context.PackageName;

            // The action is namespaced by this app's package: package p with action
            // PaymentCustomerCompletedIntentAction gives p.PaymentCustomerCompletedIntentAction.
            var actionName = mlNamespace + "." + action.ToString();
            var intent = new Intent(actionName);

            // FileProvider: need canonical Uri for FileProvider to find for file sharing with other apps
            string authority = global::Android.App.Application.Context.PackageName + ".fileprovider";
            Dictionary<string, global::Android.Net.Uri> uriList = new Dictionary<string, global::Android.Net.Uri>();
            files.ForEach((filePath) =>
            {
                var jfile = new Java.IO.File(filePath);
                var uri = FileProvider.GetUriForFile(ctx, authority, jfile);
                // Extras are keyed by file name without extension, so two files with the same base
                // name make Dictionary.Add throw, and the broadcast stops.
                uriList.Add(Path.GetFileNameWithoutExtension(filePath), uri);
            });

            bool isWhiteListed(string pkgName)
            {
                var config = Resolver.Resolve<IConfiguration>();
                var receivers = config.AllowedIntentReceivers;
                // An empty whitelist lets every receiver through. Otherwise the receiver's package
                // name is looked up in lower case.
                if (receivers.Count() <= 0)
                {
                    // no ml intent whitelist configured
                    // allow all apps
                    return true;
                }

                // package name is whitelisted?
                return receivers.Contains(pkgName.ToLower());
            }

            // Receivers are found with the implicit intent, and each one is then sent its own
            // explicit intent.
            var broadcastRecievers = ctx.PackageManager.QueryBroadcastReceivers(intent, PackageInfoFlags.MatchDefaultOnly);
            if (broadcastRecievers != null)
            {
                foreach (var broadcastReceiver in broadcastRecievers)
                {
                    var rcvrPkg = broadcastReceiver.ActivityInfo.PackageName;
                    var rcvrName = broadcastReceiver.ActivityInfo.Name;

                    // Both the whitelist and the receiver's own hold on the permission must pass
                    // before any URI access is granted.
                    if (isWhiteListed(rcvrPkg) && ctx.PackageManager.CheckPermission(permission, rcvrPkg) == Permission.Granted)
                    {
                        // allow intent to pass to transfer all files
                        uriList.Values.ForEach((uri) =>
                        {
                            // Read access is granted per package and per URI; without it, another
                            // app cannot open the content URI.
                            ctx.GrantUriPermission(rcvrPkg, uri, ActivityFlags.GrantReadUriPermission);
                        });

                        var broadcastIntent = new Intent(actionName);
                        broadcastIntent.SetClassName(rcvrPkg, rcvrName);
                        uriList.ForEach(file =>
                        {
                            broadcastIntent.PutExtra(file.Key, file.Value);
                        });

                        Logger.Information($"Sending MobileLink intent to '{rcvrPkg}'");

                        // Passing the permission here also makes the system deliver the broadcast
                        // only to a holder of that permission.
                        ctx.SendBroadcast(broadcastIntent, permission);
                    }
                    else
                    {
                        // don't send intents to receivers that are not whitelisted or do not hold the receiver permission
                        Logger.Information($"The app '{rcvrPkg}' is not permitted to receive MobileLink intents");
                    }
                }
            }
        }

        public void BroadcastStopWithRouteMessage(List<string> files)
        {
            BroadcastFileIntent(BroadcastServiceActions.BroadcastStopIntentAction, files, "com.ralbebex.mobilelink.RECEIVE_STOP_STATUS");
        }

        public bool HasRequiredPermissions()
        {
            return Resolver.Resolve<IPermissionService>()
                .HasRequiredPermissions(() => 
                {
                    // The permission service is given this callback to refresh the device
                    // identifiers; that service decides when it runs.
                    UpdateDeviceIdentifiers();
                });
        }

        private void UpdateDeviceIdentifiers()
        {
            // The same ID is written to both the system info and the device info objects.
            var deviceId = Core.Util.DeviceIdUtil.GetDeviceId();
            Resolver.Resolve<ISystemInfo>().HardwareId = deviceId;
            Resolver.Resolve<IDeviceInfo>().DeviceId = deviceId;
        }

        public string GetPackageName() {
            return global::Android.App.Application.Context.PackageName;            
        }

        public bool IsDualApp() {
            // Any package name other than the main one counts as the dual app.
            return !GetPackageName().Equals("com.ralbebex.mobilelink");
        }

        public void UpdateCameraScanningService(CameraScanningServiceType serviceType, string licenseKey)
        {
            // Registers the scanning services again for the normal scanner type, with the given
            // service type and license key.
            DroidScanningRegistrar.RegisterServices(DroidScannerType.Normal, serviceType, licenseKey);
        }
    }
}
