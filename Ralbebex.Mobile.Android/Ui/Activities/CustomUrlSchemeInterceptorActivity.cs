/*
 * Catches browser redirects sent to the app's custom scheme, passes the whole URI to the
 * browser-redirect service, then returns to the main form and closes itself, leaving no history
 * entry.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Ralbebex.Mobile.Communication.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Android.Ui.Activities
{
    [Activity(Label = "CustomUrlSchemeInterceptorActivity",NoHistory = true, LaunchMode = LaunchMode.SingleTop)]
    [IntentFilter(new[] { Intent.ActionView }, 
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, 
        DataSchemes = new[] { "com.ralbebex.mobilelink" }, 
        DataPath = "/browserRedirect")]
    public class CustomUrlSchemeInterceptorActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {          
            base.OnCreate(savedInstanceState);

            var redirectService = Resolver.Resolve<IBrowserRedirectService>();
            // Intent.Data is the redirect URI that matched the filter above.
            redirectService.PublishUri(Intent.Data.ToString());
            var intent = new Intent(this, typeof(MainForm));
            // ClearTop with SingleTop brings an existing MainForm forward instead of stacking a
            // new copy on top.
            intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
            this.StartActivity(intent);
            Finish();           
        }
    }
}
