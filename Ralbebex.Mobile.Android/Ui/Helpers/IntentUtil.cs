/*
 * Builds content URIs for local files through the app's FileProvider and attaches them to intents
 * as the stream extra with read permission, so another app can open the file. The authority is the
 * package name plus ".fileprovider" and has to match a provider declared for the app.
 */
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Support.V4.Content;
using Java.IO;
using Android.App;

namespace Ralbebex.Mobile.Android.Ui.Helpers
{
    public class IntentUtil
    {
        public Context Context { get; private set; }

        public string PackageName { get; private set; }

        public string Authority { get; private set; }

        public IntentUtil(Context context = null)
        {
            // Falls back to the application context when no context is passed in.
            Context = context ?? Application.Context.ApplicationContext;
            PackageName = Application.Context.PackageName;
            Authority = PackageName + ".fileprovider";
        }

        public Uri GetFileUri(string filePath)
        {
            File file = new File(filePath);
            Uri uri = FileProvider.GetUriForFile(Context, Authority, file);
            return uri;
        }

        public void AddFileUri(Intent intent, string filePath, bool setFlag = false)
        {
            intent.PutExtra(Intent.ExtraStream, GetFileUri(filePath));
            GrantReadUriPermission(intent, setFlag);
        }

        public void GrantReadUriPermission(Intent intent, bool setFlag = false)
        {
            if (setFlag)
            {
                // SetFlags replaces every flag already on the intent, while AddFlags below keeps
                // them and adds the read grant.
                intent.SetFlags(ActivityFlags.GrantReadUriPermission);
            }
            else
            {
                intent.AddFlags(ActivityFlags.GrantReadUriPermission);
            }
        }
    }
}
