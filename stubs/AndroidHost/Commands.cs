// Stand-in for the user's hands and the device's sensors: each command acts on the screen, the scanner or the GPS as a touch, a key or a reading would.
using System;
using System.Linq;
using Acr.UserDialogs;
using Android.App;
using Android.Gms.Location;
using Xamarin.Forms;

namespace AndroidHost
{
	static class Commands
	{
		public const string Help = "commands: tap TEXT | type FIELD TEXT | pick N | back | answer BUTTON [TEXT] | scan DATA | gps LAT LON | nfc FILE | sign | show | wait SECONDS | intent ACTION [KEY=VALUE...] | quit";

		/// <summary>Runs one command on the main thread; gives a message for the user, or null.</summary>
		public static string Run (string line)
		{
			var space = line.IndexOf (' ');
			var verb = space < 0 ? line : line.Substring (0, space);
			var rest = space < 0 ? "" : line.Substring (space + 1).Trim ();
			switch (verb) {
			case "tap": return Tap (rest);
			case "type": return Type (rest);
			case "pick": return int.TryParse (rest, out var n) ? Pick (n) : Help;
			case "back": return Back ();
			case "answer": return Answer (rest);
			case "scan": return Scan (rest);
			case "gps": return Gps (rest);
			case "nfc": return Nfc (rest);
			case "intent": return StartIntent (rest);
			case "sign": return Sign ();
			case "show": return null;
			default: return Help;
			}
		}

		static bool Same (string a, string b) => string.Equals (a?.Trim (), b?.Trim (), StringComparison.OrdinalIgnoreCase);

		static string Tap (string text)
		{
			var page = Screen.CurrentPage;
			if (page == null)
				return "no page";
			if (Screen.All (page).OfType<Ralbebex.Mobile.UiControls.CSharpControls.SwipeListView> ().Any (list => SwipeRows.TapButton (list, text)))
				return null;
			var item = Screen.ToolbarItems (page).FirstOrDefault (t => Same (t.Text, text));
			if (item != null) {
				((IMenuItemController) item).Activate ();
				return null;
			}
			foreach (var element in Screen.All (page)) {
				switch (element) {
				case Button button when Same (Screen.Name (button), text) && button.IsEnabled:
					((IButtonController) button).SendClicked ();
					return null;
				case View view when view.GestureRecognizers.OfType<TapGestureRecognizer> ().Any () && Same (Screen.Name (view), text):
					TapView (view);
					return null;
				case ListView list when TapInRow (list, text):
					return null;
				case WebView web when Screen.Links (web).FirstOrDefault (l => Same (l.Text, text)).Href is string href:
					Xamarin.Forms.Platform.Android.FormsApplicationActivity.Navigate (web, href); // a tap on the page's link
					return null;
				case Switch toggle when Same ("switch", text):
					toggle.IsToggled = !toggle.IsToggled;
					return null;
				case CheckBox check when Same ("check", text):
					check.IsChecked = !check.IsChecked;
					return null;
				}
			}
			// A switch or check box in a list's row (a form's yes/no field).
			var inRow = Screen.AllWithRows (page).FirstOrDefault (e => e is Switch && Same ("switch", text) || e is CheckBox && Same ("check", text));
			if (inRow is Switch rowSwitch && rowSwitch.IsEnabled) {
				rowSwitch.IsToggled = !rowSwitch.IsToggled;
				return null;
			}
			if (inRow is CheckBox rowCheck && rowCheck.IsEnabled) {
				rowCheck.IsChecked = !rowCheck.IsChecked;
				return null;
			}
			// A text shown inside a tappable view (a row that holds other tappables): the nearest such view is tapped.
			foreach (var label in Screen.All (page).OfType<Label> ().Where (l => Same (Screen.Text (l), text)))
				for (var e = label.Parent; e != null && e != page; e = e.Parent)
					if (e is View view && view.GestureRecognizers.OfType<TapGestureRecognizer> ().Any ()) {
						TapView (view);
						return null;
					}
			return "nothing to tap: " + text;
		}

		static void TapView (View view)
		{
			if (view is Button button)
				((IButtonController) button).SendClicked ();
			else
				foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer> ())
					Tapped (tap, view);
		}

		/// <summary>"N:name": the button or tappable view of that name in the list's row N.</summary>
		static bool TapInRow (ListView list, string text)
		{
			var colon = text.IndexOf (':');
			if (colon < 1 || !int.TryParse (text.Substring (0, colon), out var n))
				return false;
			var row = Screen.Rows (list).Skip (n - 1).FirstOrDefault ().Cell as ViewCell;
			var view = row?.View == null ? null : Screen.Tappables (row.View).FirstOrDefault (v => Same (Screen.Name (v), text.Substring (colon + 1)));
			if (view == null)
				return false;
			TapView (view);
			return true;
		}

		/// <summary>A tap on the view: the recognizer's command and Tapped handlers run.</summary>
		static void Tapped (TapGestureRecognizer tap, View view)
		{
			var send = typeof (TapGestureRecognizer).GetMethod ("SendTapped", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
			send.Invoke (tap, new object [] { view });
		}

		/// <summary>type FIELD TEXT: the field is named by its placeholder (or hint), by a label between it and the field before, or by the text it shows.</summary>
		static string Type (string rest)
		{
			var prompt = Screen.UserDialogs.LastOrDefault (d => d.Text != null);
			if (prompt != null) {
				prompt.Text = rest;
				return null;
			}
			var dialogField = Screen.AlertDialogs.Select (d => d.View).Where (v => v != null).SelectMany (Native).OfType<Android.Widget.EditText> ().ToList ();
			foreach (var edit in dialogField)
				if (rest.StartsWith (edit.Hint ?? "\0", StringComparison.OrdinalIgnoreCase)) {
					edit.Text = rest.Substring (edit.Hint.Length).Trim ();
					return null;
				}
			if (dialogField.Count == 1) {
				dialogField [0].Text = rest;
				return null;
			}

			var page = Screen.CurrentPage;
			if (page == null)
				return "no page";
			var labels = new System.Collections.Generic.List<string> (); // the labels between the previous field and this one
			foreach (var element in Screen.AllWithRows (page)) {
				if (element is Label label)
					labels.Add (Screen.Text (label)?.Trim ());
				var value = labels.LastOrDefault () is string lastLabel && !string.IsNullOrEmpty (lastLabel) && rest.StartsWith (lastLabel, StringComparison.OrdinalIgnoreCase) ? rest.Substring (lastLabel.Length).Trim () : null;
				if (element is Picker picker && picker.IsEnabled && value != null && picker.Items.IndexOf (value) is var choice && choice >= 0) {
					picker.SelectedIndex = choice; // the picker's wheel stops on that value
					return null;
				}
				if (element is DatePicker date && date.IsEnabled && DateTime.TryParseExact (value, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var day)) {
					date.Date = day; // the picker's calendar stops on that day
					return null;
				}
				if (!(element is InputView input) || !input.IsEnabled)
					continue; // a disabled field takes no typing
				var placeholder = (input as Entry)?.Placeholder ?? (input as Editor)?.Placeholder;
				var before = labels;
				labels = new System.Collections.Generic.List<string> ();
				var name = new [] { placeholder }.Concat (Enumerable.Reverse (before)).Append (input.Text).FirstOrDefault (n => !string.IsNullOrEmpty (n) && rest.StartsWith (n, StringComparison.OrdinalIgnoreCase));
				if (name == null)
					continue;
				Focus (input);
				input.Text = rest.Substring (name.Length).Trim ();
				(input as IEntryController)?.SendCompleted ();
				return null;
			}
			return "no field for: " + rest;
		}

		/// <summary>sign: the user's finger draws a stroke on the page's signature pad.</summary>
		static string Sign ()
		{
			var pad = Screen.CurrentPage == null ? null : Screen.All (Screen.CurrentPage).OfType<SignaturePad.Forms.SignaturePadView> ().FirstOrDefault ();
			if (pad == null)
				return "no signature pad";
			pad.Strokes = new [] { new [] { new Point (10, 40), new Point (40, 10), new Point (70, 40), new Point (100, 10) } };
			return null;
		}

		/// <summary>The user's touch on a field before typing: it takes the focus (its Focused handlers run).</summary>
		static void Focus (VisualElement field)
		{
			var key = (BindablePropertyKey) typeof (VisualElement).GetField ("IsFocusedPropertyKey", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetValue (null);
			((IVisualElementController) field).SetValueFromRenderer (key, true);
		}

		static System.Collections.Generic.IEnumerable<Android.Views.View> Native (Android.Views.View view)
		{
			yield return view;
			if (view is Android.Views.ViewGroup group)
				for (var i = 0; i < group.ChildCount; i++)
					foreach (var child in Native (group.GetChildAt (i)))
						yield return child;
		}

		/// <summary>pick N: the Nth item of the open dialog's list, else the Nth row of the page's list.</summary>
		static string Pick (int n)
		{
			var dialog = Screen.AlertDialogs.LastOrDefault (d => d.Items != null);
			if (dialog != null)
				return dialog.Choose (n - 1) ? null : "no item " + n;
			var page = Screen.CurrentPage;
			var list = page == null ? null : Screen.All (page).OfType<ListView> ().FirstOrDefault ();
			if (list is Ralbebex.Mobile.UiControls.CSharpControls.SwipeListView swipe) {
				var tier = SwipeRows.Rows (swipe).Skip (n - 1).FirstOrDefault ();
				if (tier == null)
					return "no row " + n;
				SwipeRows.Tap (swipe, tier);
				return null;
			}
			var row = list == null ? default : Screen.Rows (list).Skip (n - 1).FirstOrDefault ();
			if (row.Cell == null)
				return "no row " + n;
			if (row.Group < 0)
				list.NotifyRowTapped (row.Index, row.Cell);
			else
				list.NotifyRowTapped (row.Group, row.Index, row.Cell);
			return null;
		}

		/// <summary>The back key: it closes a dialog that may be cancelled, else goes to the activity.</summary>
		static string Back ()
		{
			var dialog = Screen.AlertDialogs.LastOrDefault ();
			if (dialog != null) {
				if (dialog.Cancelable)
					dialog.Dismiss ();
				return null;
			}
			var activity = ActivityThread.Current;
			if (activity == null)
				return "no activity";
			activity.OnBackPressed ();
			return null;
		}

		/// <summary>answer BUTTON [TEXT]: presses the button of the newest dialog that has it (a prompt takes the text).</summary>
		static string Answer (string rest)
		{
			foreach (var dialog in Screen.AlertDialogs.Reverse ()) {
				var button = dialog.Buttons.FirstOrDefault (b => rest.StartsWith (b, StringComparison.OrdinalIgnoreCase));
				if (button != null && dialog.Press (button))
					return null;
			}
			foreach (var dialog in Screen.UserDialogs.Reverse ()) {
				var button = dialog.Buttons.FirstOrDefault (b => rest.StartsWith (b, StringComparison.OrdinalIgnoreCase));
				if (button == null)
					continue;
				var text = rest.Substring (button.Length).Trim ();
				if (dialog.Answer (button, text.Length > 0 ? text : null))
					return null;
			}
			return "no dialog button: " + rest;
		}

		/// <summary>The scanner's trigger: whichever scanner SDK the app uses reads the barcode.</summary>
		static string Scan (string data)
		{
			if (data.Length == 0)
				return Help;
			Com.Honeywell.Aidc.AidcManager.PullTrigger (data);
			Com.Datalogic.Decode.BarcodeManager.PullTrigger (data);
			Com.Panasonic.Toughpad.Android.Api.ToughpadApi.PullTrigger (data);
			Android.Bluetooth.BluetoothAdapter.PullTrigger (data);
			return null;
		}

		/// <summary>Another app starts the app's launcher activity with an intent of this action and these string extras (adb's am start -a ACTION --es KEY VALUE).</summary>
		static string StartIntent (string rest)
		{
			var parts = rest.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0 || parts.Skip (1).Any (p => p.IndexOf ('=') <= 0))
				return Help;
			var intent = new Android.Content.Intent (parts [0]);
			foreach (var extra in parts.Skip (1))
				intent.PutExtra (extra.Substring (0, extra.IndexOf ('=')), extra.Substring (extra.IndexOf ('=') + 1));
			intent.SetClass (Android.App.Application.Context, Program.Launcher);
			Android.App.Application.Context.StartActivity (intent);
			return null;
		}

		/// <summary>nfc FILE: the phone is held to another. The app's push callback gives the NDEF message, which goes to the file (the other phone), and the push completes; without one, the message in the file comes to the app.</summary>
		static string Nfc (string path)
		{
			var adapter = Android.Nfc.NfcAdapter.GetDefaultAdapter (Android.App.Application.Context);
			if (path.Length == 0 || adapter == null)
				return path.Length == 0 ? Help : "no NFC on this device";
			var message = adapter.Push (ActivityThread.Current);
			if (message != null) {
				System.IO.File.WriteAllBytes (path, message.ToByteArray ());
				adapter.PushComplete (ActivityThread.Current);
				return null;
			}
			if (!System.IO.File.Exists (path))
				return "no NDEF message in " + path;
			adapter.Discover (new Android.Nfc.NdefMessage (System.IO.File.ReadAllBytes (path)));
			return null;
		}

		/// <summary>A GPS fix, to the fused location provider.</summary>
		static string Gps (string rest)
		{
			var parts = rest.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length != 2 || !double.TryParse (parts [0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var lat)
				|| !double.TryParse (parts [1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var lon))
				return Help;
			var location = new Android.Locations.Location ("fused") {
				Latitude = lat,
				Longitude = lon,
				Accuracy = 5,
				Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds (),
			};
			LocationServices.GetFusedLocationProviderClient (Android.App.Application.Context).SetMockLocationAsync (location);
			return null;
		}
	}
}
