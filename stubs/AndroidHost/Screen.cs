// Stand-in for the phone's screen: the page in front (Xamarin.Forms) and the dialogs over it, as text; finds what a command names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Acr.UserDialogs;
using Xamarin.Forms;
using AlertDialog = Android.App.AlertDialog;

namespace AndroidHost
{
	static class Screen
	{
		/// <summary>The page the user sees: the top modal page, else the main page, down through navigation.</summary>
		/// <summary>The page the user sees.</summary>
		public static Page CurrentPage => Xamarin.Forms.Platform.Android.FormsApplicationActivity.FrontPage (Application.Current);

		public static IEnumerable<AlertDialog> AlertDialogs => AlertDialog.Showing;

		public static IEnumerable<OpenDialog> UserDialogs => (Acr.UserDialogs.UserDialogs.Instance as UserDialogsImpl)?.Open ?? new OpenDialog [0];

		public static string Render ()
		{
			var text = new StringBuilder ();
			var page = CurrentPage;
			if (page == null) {
				text.AppendLine ("== (no page) " + (Android.App.ActivityThread.Current?.GetType ().Name ?? "no activity") + " ==");
			} else {
				text.AppendLine ("== " + (page.Title ?? page.GetType ().Name) + " ==");
				var toolbar = ToolbarItems (page).Where (t => !string.IsNullOrEmpty (t.Text)).Select (t => "[" + t.Text + "]").ToList ();
				if (toolbar.Count > 0)
					text.AppendLine ("toolbar: " + string.Join (" ", toolbar));
				Walk (page, text);
			}
			foreach (var dialog in AlertDialogs) {
				text.AppendLine ("-- dialog: " + dialog.Title + " --");
				if (!string.IsNullOrEmpty (dialog.Message))
					text.AppendLine (dialog.Message);
				if (dialog.View != null)
					WalkNative (dialog.View, text);
				for (var i = 0; i < (dialog.Items?.Count ?? 0); i++)
					text.AppendLine ($"{i + 1}. {dialog.Items [i]}");
				text.AppendLine (string.Join (" ", dialog.Buttons.Select (b => "[" + b + "]")));
			}
			foreach (var dialog in UserDialogs) {
				text.AppendLine ($"-- {dialog.Kind.ToLowerInvariant ()}: {dialog.Title} --");
				if (!string.IsNullOrEmpty (dialog.Message))
					text.AppendLine (dialog.Message);
				if (dialog.Text != null)
					text.AppendLine ($"<text: {dialog.Text}>");
				if (dialog.Buttons.Count > 0)
					text.AppendLine (string.Join (" ", dialog.Buttons.Select (b => "[" + b + "]")));
			}
			// The status bar: the app's notifications on show.
			var notifications = Android.App.ActivityThread.GetSystemService (Android.Content.Context.NotificationService) as Android.App.NotificationManager;
			foreach (var notification in notifications.Active.Values)
				text.AppendLine ($"-- notification: {notification.Title}: {notification.Text} --");
			return text.ToString ().TrimEnd ();
		}

		public static IEnumerable<ToolbarItem> ToolbarItems (Page page)
		{
			for (Element e = page; e != null; e = e.Parent)
				if (e is Page p)
					foreach (var item in p.ToolbarItems)
						yield return item;
		}

		static void Walk (Element element, StringBuilder text)
		{
			if (element is VisualElement visual && !visual.IsVisible)
				return;
			switch (element) {
			case Label label:
				var value = LabelText (label);
				if (!string.IsNullOrWhiteSpace (value))
					text.AppendLine (value.Trim ());
				return;
			case Entry entry:
				text.AppendLine ($"<{entry.Placeholder}: {entry.Text}>");
				return;
			case Editor editor:
				text.AppendLine ($"<{editor.Placeholder}: {editor.Text}>");
				return;
			case Button button:
				text.AppendLine ($"[{Name (button)}]");
				return;
			case Switch toggle:
				text.AppendLine ($"[switch {(toggle.IsToggled ? "on" : "off")}]");
				return;
			case CheckBox check:
				text.AppendLine ($"[check {(check.IsChecked ? "on" : "off")}]");
				return;
			case Picker picker:
				text.AppendLine ($"<{picker.Title}: {picker.SelectedItem}>");
				return;
			case DatePicker date:
				text.AppendLine ($"<date: {date.Date:yyyy-MM-dd}>");
				return;
			case Ralbebex.Mobile.UiControls.CSharpControls.SwipeListView swipe:
				var row = 0;
				foreach (var tier in SwipeRows.Rows (swipe))
					text.AppendLine (SwipeRows.Text (tier, ++row));
				return;
			case WebView web when Xamarin.Forms.Platform.Android.FormsApplicationActivity.Pages.TryGetValue (web, out var html):
				foreach (var line in Regex.Split (Regex.Replace (Regex.Replace (html, "(?is)<(head|script|style)\\b.*?</\\1>", ""), "(?is)<a\\b[^>]*>(.*?)</a>", "[$1]"), "<[^>]*>"))
					if (!string.IsNullOrWhiteSpace (line))
						text.AppendLine (WebUtility.HtmlDecode (line).Trim ());
				return;
			case ListView list:
				var n = 0;
				foreach (var (cell, _, _) in Rows (list)) {
					if (Appeared.Add (cell))
						cell.SendAppearing (); // a row on the screen has appeared, once, as the list view shows it
					var parts = (cell as ViewCell)?.View == null ? "" : string.Concat (Tappables (((ViewCell) cell).View).Select (v => $" [{n + 1}:{Name (v)}]"))
						+ string.Concat (All (((ViewCell) cell).View).OfType<Entry> ().Select (e => $" <{e.Placeholder}: {e.Text}>"))
						+ string.Concat (All (((ViewCell) cell).View).OfType<Switch> ().Select (s => $" [switch {(s.IsToggled ? "on" : "off")}]"));
					text.AppendLine ($"{++n}. {CellText (cell)}{parts}");
				}
				return;
			}
			if (element is View view && Tappable (view) && !All (view).Skip (1).Any (e => e is InputView || e is Button || e is ListView || e is View v && Tappable (v))) {
				text.AppendLine ("[" + Name (view) + "]");
				return;
			}
			foreach (var child in Children (element))
				Walk (child, text);
		}

		static void WalkNative (Android.Views.View view, StringBuilder text)
		{
			switch (view) {
			case Android.Widget.EditText edit:
				text.AppendLine ($"<{edit.Hint}: {edit.Text}>");
				return;
			case Android.Widget.TextView label:
				if (!string.IsNullOrWhiteSpace (label.Text))
					text.AppendLine (label.Text);
				return;
			case Android.Views.ViewGroup group:
				for (var i = 0; i < group.ChildCount; i++)
					WalkNative (group.GetChildAt (i), text);
				return;
			}
		}

		/// <summary>A view the user taps as a whole (one that holds fields, buttons or lists is shown through).</summary>
		static bool Tappable (View view) => view.GestureRecognizers.OfType<TapGestureRecognizer> ().Any ();

		public static IEnumerable<Element> Children (Element element) => ((IElementController) element).LogicalChildren;

		/// <summary>Every element of the page, depth first (visible ones).</summary>
		public static IEnumerable<Element> All (Element element)
		{
			if (element is VisualElement visual && !visual.IsVisible)
				yield break;
			yield return element;
			foreach (var child in Children (element))
				foreach (var e in All (child))
					yield return e;
		}

		/// <summary>Every element of the page and of its lists' rows, depth first (visible ones).</summary>
		public static IEnumerable<Element> AllWithRows (Element element)
		{
			foreach (var e in All (element)) {
				yield return e;
				if (e is ListView list)
					foreach (var (cell, _, _) in Rows (list))
						if (cell is ViewCell viewCell && viewCell.View != null)
							foreach (var inRow in All (viewCell.View))
								yield return inRow;
			}
		}

		/// <summary>The links of the page a web view shows: text and address.</summary>
		public static IEnumerable<(string Text, string Href)> Links (WebView web) =>
			!Xamarin.Forms.Platform.Android.FormsApplicationActivity.Pages.TryGetValue (web, out var html) ? Enumerable.Empty<(string, string)> ()
			: Regex.Matches (html, "(?is)<a\\b[^>]*href=\"([^\"]*)\"[^>]*>(.*?)</a>").Select (m => (WebUtility.HtmlDecode (Regex.Replace (m.Groups [2].Value, "<[^>]*>", "")).Trim (), WebUtility.HtmlDecode (m.Groups [1].Value)));

		static string LabelText (Label label) => label.FormattedText != null ? string.Concat (label.FormattedText.Spans.Select (s => s.Text)) : label.Text;

		/// <summary>The texts a view shows, joined.</summary>
		public static string Text (Element element) => element switch {
			Label label => LabelText (label),
			Button button => button.Text,
			_ => string.Join (" ", All (element).Skip (1).OfType<Label> ().Select (LabelText).Where (t => !string.IsNullOrWhiteSpace (t)).Select (t => t.Trim ())),
		};

		/// <summary>What names a button or a tappable view: its text, else the file of its icon.</summary>
		public static string Name (View view)
		{
			var text = Text (view)?.Trim ();
			if (!string.IsNullOrEmpty (text))
				return text;
			var icon = view is Button button ? button.ImageSource : All (view).OfType<Image> ().FirstOrDefault ()?.Source;
			return (icon as FileImageSource)?.File ?? "";
		}

		/// <summary>The buttons and tappable views inside a view (a list row), as they show.</summary>
		public static IEnumerable<View> Tappables (View view) => All (view).Skip (1).OfType<View> ().Where (v => v is Button || Tappable (v));

		public static string CellText (Cell cell) => cell switch {
			TextCell textCell => string.Join (" - ", new [] { textCell.Text, textCell.Detail }.Where (t => !string.IsNullOrEmpty (t))),
			ViewCell viewCell => viewCell.View == null ? "" : Text (viewCell.View),
			_ => cell?.ToString (),
		};

		static readonly HashSet<Cell> Appeared = new HashSet<Cell> ();

		/// <summary>The rows of a list, with their group and their place in it.</summary>
		public static IEnumerable<(Cell Cell, int Group, int Index)> Rows (ListView list)
		{
			var items = ((ITemplatedItemsView<Cell>) list).TemplatedItems;
			if (!list.IsGroupingEnabled) {
				for (var i = 0; i < items.Count; i++)
					yield return (items [i], -1, i);
				yield break;
			}
			for (var g = 0; g < items.Count; g++) {
				var group = items.GetGroup (g);
				for (var i = 0; i < group.Count; i++)
					yield return (group [i], g, i);
			}
		}
	}
}
