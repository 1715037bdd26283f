// Stand-in for the device's camera and gallery apps: when the app asks for a picture, a screen asks the user for the file that stands for it.
using System.Threading.Tasks;
using Android.App;
using Android.Widget;
using Plugin.Media;

namespace AndroidHost
{
	static class Camera
	{
		/// <summary>The file the user names ("type file PATH", "answer Use"), or null when the user cancels.</summary>
		public static void Install ()
		{
			if (CrossMedia.Current is MediaImplementation media)
				media.Choose = kind => {
					var chosen = new TaskCompletionSource<string> ();
					ActivityThread.Post (() => {
						var context = ActivityThread.Current ?? Application.Context;
						var file = new EditText (context) { Hint = "file" };
						new AlertDialog.Builder (context)
							.SetTitle (kind == "camera" ? "Camera" : "Gallery (" + kind + ")")
							.SetView (file)
							.SetCancelable (false)
							.SetPositiveButton ("Use", (s, e) => chosen.TrySetResult (string.IsNullOrWhiteSpace (file.Text) ? null : file.Text.Trim ()))
							.SetNegativeButton ("Cancel", (s, e) => chosen.TrySetResult (null))
							.Show ();
					});
					return chosen.Task;
				};
		}
	}
}
