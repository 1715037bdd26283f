/*
 * Sends receipt files to an external print app through an explicit Android intent, and reports
 * whether printing is possible. A ready status needs a configured company code and the print app
 * installed, checked in that order. The company code is read from configuration on each use and
 * sent to the print app along with the file.
 */
using Android.Content;
using Android.Content.PM;
using Android.Support.V4.Content;
using Ralbebex.Mobile.Android.Ui.Helpers;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using System;

namespace Ralbebex.Mobile.Android.Ui.Services
{
    public class AndroidPrintService : IPrintService
    {
        private const string MOBIPRINT_CLASS_NAME = "com.mobiprintpro.ralbebex.android";

        /// <summary>
        /// Null when unset, and trimmed, so a code made only of whitespace counts as missing in
        /// GetStatus.
        /// </summary>
        private string MobiPrintCompanyCode => Resolver.Resolve<IConfiguration>().MobiPrintCompanyCode?.Trim();

        public bool PrintByMobiPrint(string filePath)
        {
		    try
            {
                Logger?.Information("PrintByMobiPrint: " + filePath);

                var intent = new Intent("android.intent.action.SEND");
                intent.AddFlags(ActivityFlags.NewTask);
                // The package name also serves as the prefix of the target activity's class name.
                intent.SetClassName(MOBIPRINT_CLASS_NAME, MOBIPRINT_CLASS_NAME + ".ActivitySend");
                intent.SetFlags(ActivityFlags.NoHistory);
                intent.PutExtra("companyCode", MobiPrintCompanyCode);

                // The file is attached as a URI here and is also passed as a path further down.
                new IntentUtil(null).AddFileUri(intent, filePath); // receipt is not being packed to zip 

                //for testing ONLY
                var sendReceiptHtmlAsString = false;
                Logger.Debug($"AndroidPrintService sendReceiptHtmlAsString: {sendReceiptHtmlAsString}");

				// With the flag fixed at false, the else branch always runs: the file path is sent
				// as an HTML link with the text/plain type, not the file's content.
				if(sendReceiptHtmlAsString){
                    var fileContent = Resolver.Resolve<IFileService>().ReadAllText(filePath);
                    intent.PutExtra("plainText", fileContent);
                    //Type
                    intent.SetType("text/html");
				}else{
					//Stream URL
					intent.PutExtra("isHTML", true);
					intent.PutExtra("htmlURL", filePath);
					//Type
					intent.SetType("text/plain");
				}

				//Start
				Resolver.Resolve<Context>().StartActivity(intent);
                // True only means the activity start returned without throwing, not that printing
                // finished.
                return true;
            }
            catch (Exception ex)
            {
                Logger?.Error(ex, "PrintByMobiPrint exception");
                return false;
            }
        }

		public PrintServiceStatus GetStatus() {
            if (string.IsNullOrEmpty(MobiPrintCompanyCode)) {
                return PrintServiceStatus.NotSetCompanyCode;
            }

            if (!IsMobiPrintInstalled()) {
                return PrintServiceStatus.NotInstalled;
            }

            return PrintServiceStatus.Ready;
		}

        protected bool IsMobiPrintInstalled()
        {
            try
            {
                // GetPackageInfo throws when the package is absent, so a missing app takes the
                // catch path, is logged and is reported as not installed.
                PackageInfo package = global::Android.App.Application.Context.PackageManager.GetPackageInfo(MOBIPRINT_CLASS_NAME, PackageInfoFlags.MatchAll);
                return package != null;
            }
            catch (Exception ex)
            {
                Logger?.Error(ex, "IsMobiPrintInstalled exception");
                return false;
            }
        }

        private ILoggerService Logger => Resolver.Resolve<ILoggerService>();
    }
}
