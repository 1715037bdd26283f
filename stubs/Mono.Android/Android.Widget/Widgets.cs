// Stand-in for the Android runtime (Mono.Android): the android.widget members the app calls; widgets hold their text and state, nothing is drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
	public class TextView : View
	{
		public TextView (Context context) : base (context)
		{
		}

		protected TextView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public string Text { get; set; }
		public Java.Lang.ICharSequence TextFormatted { get => new SpannableString (Text); set => Text = value?.ToString (); }
		public string Hint { get; set; }
		public float TextSize { get; set; } = 14;
		public Typeface Typeface { get; set; }
		public PaintFlags PaintFlags { get; set; }
		public GravityFlags Gravity { get; set; }
		public InputTypes InputType { get; set; }
		public ImeAction ImeOptions { get; set; }
		public Android.Text.Method.IMovementMethod MovementMethod { get; set; }
		public Android.Text.Util.MatchOptions AutoLinkMask { get; set; }
		public TextUtils.TruncateAt Ellipsize { get; set; }
		public int MaxLines { get; set; } = int.MaxValue;
		public int LineCount => string.IsNullOrEmpty (Text) ? 0 : Text.Split ('\n').Length;
		public int CompoundDrawablePadding { get; set; }
		public Color CurrentTextColor { get; private set; }

		public event EventHandler<EditorActionEventArgs> EditorAction;

		/// <summary>The user presses the keyboard's action key: the editor-action handlers run.</summary>
		public bool OnEditorAction (ImeAction actionId)
		{
			var args = new EditorActionEventArgs (actionId);
			EditorAction?.Invoke (this, args);
			return args.Handled;
		}

		public void SetText (string text, BufferType type) => Text = text;
		public void SetText (Java.Lang.ICharSequence text, BufferType type) => Text = text?.ToString ();
		public void SetTextSize (Android.Util.ComplexUnitType unit, float size) => TextSize = size;
		public void SetTypeface (Typeface tf, TypefaceStyle style) => Typeface = tf;
		public void SetTextColor (Color color) => CurrentTextColor = color;
		public void SetSingleLine (bool singleLine) => MaxLines = singleLine ? 1 : int.MaxValue;
		public void SetMaxLines (int maxLines) => MaxLines = maxLines;
		public void SetWidth (int pixels) { }
		public void SetMinWidth (int pixels) { }
		public void SetMaxWidth (int pixels) { }
		public void SetFilters (IInputFilter [] filters) { }
		public void SetCompoundDrawablesWithIntrinsicBounds (Drawable left, Drawable top, Drawable right, Drawable bottom) { }

		public class EditorActionEventArgs : EventArgs
		{
			public EditorActionEventArgs (ImeAction actionId)
			{
				ActionId = actionId;
			}

			public ImeAction ActionId { get; }
			public bool Handled { get; set; }
		}

		public enum BufferType
		{
			Normal = 0,
			Spannable = 1,
			Editable = 2,
		}
	}

	public class EditText : TextView
	{
		public EditText (Context context) : base (context)
		{
		}

		protected EditText (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	public class ImageView : View
	{
		public ImageView (Context context) : base (context)
		{
		}

		protected ImageView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public int ImageResource { get; private set; }

		public void SetImageResource (int resId) => ImageResource = resId;
		public void SetScaleType (ScaleType scaleType) { }

		public enum ScaleType
		{
			FitCenter = 3,
			FitEnd = 4,
			FitStart = 2,
		}
	}

	public class NumberPicker : LinearLayout
	{
		public NumberPicker (Context context) : base (context)
		{
		}

		public int MinValue { get; set; }
		public int MaxValue { get; set; }
		public int Value { get; set; }
	}

	public partial class FrameLayout
	{
		public FrameLayout (Context context) : base (context)
		{
		}

		public new class LayoutParams : ViewGroup.MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height)
			{
			}
		}
	}

	public partial class LinearLayout
	{
		public LinearLayout (Context context) : base (context)
		{
		}

		public Orientation Orientation { get; set; }
		public int DividerPadding { get; set; }

		public void SetGravity (GravityFlags gravity) { }
		public void SetVerticalGravity (GravityFlags gravity) { }
		public void SetHorizontalGravity (GravityFlags gravity) { }

		public new class LayoutParams : ViewGroup.MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height)
			{
			}

			public LayoutParams (int width, int height, float weight) : base (width, height)
			{
				Weight = weight;
			}

			public float Weight { get; set; }
			public GravityFlags Gravity { get; set; }
		}
	}

	public partial class RelativeLayout
	{
		public new class LayoutParams : ViewGroup.MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height)
			{
			}

			public void AddRule (LayoutRules verb) { }
			public void AddRule (LayoutRules verb, int subject) { }
		}
	}

	public enum LayoutRules
	{
		LeftOf = 0,
		RightOf = 1,
		AlignParentLeft = 9,
		AlignParentRight = 11,
		CenterVertical = 15,
	}

	public class ScrollView : FrameLayout
	{
		public ScrollView (Context context) : base (context)
		{
		}
	}

	public enum Orientation
	{
		Horizontal = 0,
		Vertical = 1,
	}

	public enum ScrollState
	{
		Idle = 0,
		TouchScroll = 1,
		Fling = 2,
	}

	public interface IListAdapter : IJavaObject
	{
		int Count { get; }
		View GetView (int position, View convertView, ViewGroup parent);
	}

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
	{
		public event EventHandler DataSetChanged;

		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem (int position);
		public abstract long GetItemId (int position);
		public abstract View GetView (int position, View convertView, ViewGroup parent);

		public void NotifyDataSetChanged () => DataSetChanged?.Invoke (this, EventArgs.Empty);
	}

	public class ArrayAdapter<T> : BaseAdapter
	{
		readonly Context context;
		readonly int resource;
		readonly int textViewResourceId;
		readonly IList<T> objects;

		public ArrayAdapter (Context context, int resource, int textViewResourceId, IList<T> objects)
		{
			this.context = context;
			this.resource = resource;
			this.textViewResourceId = textViewResourceId;
			this.objects = objects;
		}

		public override int Count => objects.Count;
		public override Java.Lang.Object GetItem (int position) => null;
		public override long GetItemId (int position) => position;

		/// <summary>The row: a text view with the item's text (the framework's one-line list row).</summary>
		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			var row = convertView ?? new TextView (context) { Id = textViewResourceId };
			((TextView) row.FindViewById (textViewResourceId)).Text = objects [position]?.ToString ();
			return row;
		}
	}

	public abstract class AbsListView : ViewGroup
	{
		protected AbsListView (Context context) : base (context)
		{
		}

		protected AbsListView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public event EventHandler<ScrollStateChangedEventArgs> ScrollStateChanged;

		public class ScrollStateChangedEventArgs : EventArgs
		{
			public ScrollStateChangedEventArgs (ScrollState scrollState)
			{
				ScrollState = scrollState;
			}

			public ScrollState ScrollState { get; }
		}
	}

	public class ListView : AbsListView
	{
		public ListView (Context context) : base (context)
		{
		}

		protected ListView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public IListAdapter Adapter { get; set; }
		public Drawable Divider { get; set; }
		public int DividerHeight { get; set; }
		public bool NestedScrollingEnabled { get; set; }
		public int Count => Adapter?.Count ?? 0;

		public void SetSelection (int position) { }
		public int PointToRowId (int x, int y) => -1;
	}
}
