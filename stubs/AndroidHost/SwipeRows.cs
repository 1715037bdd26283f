// Stand-in for the user's touches on the app's swipe lists: their rows as the swipe-list renderer shows them (texts, swipe buttons) and the clicks it reports for a tap or a swipe-and-tap.
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.UiControls.Droid.Helpers;
using Ralbebex.Mobile.UiControls.SwipeElements;

namespace AndroidHost
{
	static class SwipeRows
	{
		public static IEnumerable<SwipeListTierBase> Rows (SwipeListView list) => list.ItemsSource?.OfType<SwipeListTierBase> () ?? new SwipeListTierBase [0];

		/// <summary>The buttons a swipe on the row shows (the renderer leaves out the entries that stop swiping and the messages).</summary>
		public static IEnumerable<ActionButton> Buttons (SwipeListTierBase row) =>
			(row.SwipeButtonCollection ?? Enumerable.Empty<ActionButton> ()).TakeWhile (b => b.ActionType != GestureActionTypes.DISABLE_SWIPE && !b.IsToast);

		/// <summary>"N. [x] texts  [N:button] ..." ([x] when the row is checked)</summary>
		public static string Text (SwipeListTierBase row, int n)
		{
			var texts = new [] { row.MainText, row.InfoText1, row.InfoText2, row.StatusText }.Where (t => !string.IsNullOrWhiteSpace (t)).Select (t => t.Trim ());
			var buttons = Buttons (row).Select (b => $"[{n}:{b.ActionButtonText}]");
			return $"{n}. {(row.IsSelected ? "[x] " : "")}{string.Join (" | ", texts)}  {string.Join (" ", buttons)}".TrimEnd ();
		}

		/// <summary>A tap on the row's middle column.</summary>
		public static void Tap (SwipeListView list, SwipeListTierBase row) => list.OnMiddleColumnSingleClick (row.TierId, false);

		/// <summary>"N:button": the row is swiped open and the button tapped ("N:check" ticks or clears its check box); false when there is no such button.</summary>
		public static bool TapButton (SwipeListView list, string text)
		{
			var colon = text.IndexOf (':');
			if (colon < 1 || !int.TryParse (text.Substring (0, colon), out var n))
				return false;
			var row = Rows (list).Skip (n - 1).FirstOrDefault ();
			if (row != null && string.Equals (text.Substring (colon + 1).Trim (), "check", System.StringComparison.OrdinalIgnoreCase)) {
				list.OnLeftColumnClick (row.TierId, !row.IsSelected); // the row's check box
				return true;
			}
			var button = row == null ? null : Buttons (row).FirstOrDefault (b => string.Equals (b.ActionButtonText, text.Substring (colon + 1).Trim (), System.StringComparison.OrdinalIgnoreCase));
			if (button == null)
				return false;
			list.OnActionButtonClick (row.TierId, button.ActionType);
			return true;
		}
	}
}
