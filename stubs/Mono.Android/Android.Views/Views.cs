// Stand-in for the Android runtime (Mono.Android): the android.view members the app calls; views hold their state and children, nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;

namespace Android.Views
{
	public partial class View
	{
		public Context Context { get; }
		public int Id { get; set; }
		public Java.Lang.Object Tag { get; set; }
		public ViewGroup.LayoutParams LayoutParameters { get; set; }
		public ViewStates Visibility { get; set; }
		public bool Focusable { get; set; } = true;
		public bool Enabled { get; set; } = true;
		public string ContentDescription { get; set; }
		public Drawable Background { get; set; }
		public IViewParent Parent { get; internal set; }
		public IBinder WindowToken => null;
		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }
		public int Width => Right - Left;
		public int Height => Bottom - Top;
		public int MeasuredHeight { get; private set; }
		public int MeasuredWidth { get; private set; }
		public bool VerticalScrollBarEnabled { get; set; }
		public Android.Content.Res.Resources Resources => Context?.Resources ?? Android.Content.Res.Resources.System;

		IOnClickListener clickListener;
		IOnTouchListener touchListener;

		public void SetOnClickListener (IOnClickListener l) => clickListener = l;
		public void SetOnTouchListener (IOnTouchListener l) => touchListener = l;

		/// <summary>A tap on the view: its click listener runs.</summary>
		public bool PerformClick ()
		{
			clickListener?.OnClick (this);
			return clickListener != null;
		}

		public void SetBackgroundColor (Color color) => Background = new ColorDrawable (color);
		public void SetBackground (Drawable background) => Background = background;
		public void SetPadding (int left, int top, int right, int bottom) { }
		public void SetPaddingRelative (int start, int top, int end, int bottom) { }
		public void SetMinimumHeight (int minHeight) { }
		public bool RequestFocus () => Focusable;
		public void ClearFocus () { }
		public void Invalidate () { }
		public void RequestLayout () { }
		public bool Post (Action action)
		{
			Android.App.ActivityThread.Post (action);
			return true;
		}

		public void Measure (int widthMeasureSpec, int heightMeasureSpec)
		{
			OnMeasure (widthMeasureSpec, heightMeasureSpec);
		}

		protected virtual void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			SetMeasuredDimension (MeasureSpec.GetSize (widthMeasureSpec), MeasureSpec.GetSize (heightMeasureSpec));
		}

		protected void SetMeasuredDimension (int measuredWidth, int measuredHeight)
		{
			MeasuredWidth = measuredWidth;
			MeasuredHeight = measuredHeight;
		}

		public void Layout (int l, int t, int r, int b)
		{
			var changed = l != Left || t != Top || r != Right || b != Bottom;
			Left = l; Top = t; Right = r; Bottom = b;
			OnLayout (changed, l, t, r, b);
		}

		protected virtual void OnLayout (bool changed, int left, int top, int right, int bottom) { }
		protected virtual void OnDraw (Canvas canvas) { }
		public virtual void Draw (Canvas canvas) => OnDraw (canvas);
		protected virtual void OnConfigurationChanged (Android.Content.Res.Configuration newConfig) { }
		public virtual bool OnTouchEvent (MotionEvent e) => touchListener?.OnTouch (this, e) ?? false;

		public View FindViewById (int id) => Find (id);
		public T FindViewById<T> (int id) where T : View => Find (id) as T;

		internal virtual View Find (int id) => Id == id ? this : null;

		readonly List<IOnLayoutChangeListener> layoutChangeListeners = new List<IOnLayoutChangeListener> ();

		public void AddOnLayoutChangeListener (IOnLayoutChangeListener listener) => layoutChangeListeners.Add (listener);
		public void RemoveOnLayoutChangeListener (IOnLayoutChangeListener listener) => layoutChangeListeners.Remove (listener);

		public interface IOnClickListener : IJavaObject
		{
			void OnClick (View v);
		}

		public interface IOnTouchListener : IJavaObject
		{
			bool OnTouch (View v, MotionEvent e);
		}

		public interface IOnLayoutChangeListener : IJavaObject
		{
			void OnLayoutChange (View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom);
		}

		public static class MeasureSpec
		{
			public static int MakeMeasureSpec (int size, MeasureSpecMode mode) => (size & 0x3fffffff) | (int) mode;
			public static int GetSize (int measureSpec) => measureSpec & 0x3fffffff;
		}
	}

	public interface IViewParent : IJavaObject
	{
		void RequestDisallowInterceptTouchEvent (bool disallowIntercept);
	}

	public abstract partial class ViewGroup : IViewParent
	{
		readonly List<View> children = new List<View> ();

		public int ChildCount => children.Count;
		public View GetChildAt (int index) => index >= 0 && index < children.Count ? children [index] : null;

		public virtual void AddView (View child)
		{
			(child.Parent as ViewGroup)?.RemoveView (child);
			children.Add (child);
			child.Parent = this;
		}

		public virtual void AddView (View child, LayoutParams lp)
		{
			child.LayoutParameters = lp;
			AddView (child);
		}

		public virtual void AddView (View child, int index)
		{
			AddView (child);
			children.Remove (child);
			children.Insert (index < 0 ? children.Count : Math.Min (index, children.Count), child);
		}

		public virtual void RemoveView (View child)
		{
			if (children.Remove (child))
				child.Parent = null;
		}

		public virtual void RemoveAllViews ()
		{
			foreach (var child in children)
				child.Parent = null;
			children.Clear ();
		}

		public void RequestDisallowInterceptTouchEvent (bool disallowIntercept) { }

		internal override View Find (int id) => base.Find (id) ?? children.Select (c => c.Find (id)).FirstOrDefault (v => v != null);

		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int WrapContent = -2;

			public LayoutParams (int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; set; }
			public int Height { get; set; }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams (int width, int height) : base (width, height)
			{
			}

			public int LeftMargin { get; set; }
			public int RightMargin { get; set; }
			public int TopMargin { get; set; }
			public int BottomMargin { get; set; }
		}
	}

	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8,
	}

	[Flags]
	public enum GravityFlags
	{
		NoGravity = 0,
		CenterHorizontal = 1,
		Left = 3,
		Right = 5,
		CenterVertical = 16,
		Center = 17,
		Top = 48,
		Bottom = 80,
	}

	[Flags]
	public enum SoftInput
	{
		StateUnspecified = 0,
		StateVisible = 4,
		AdjustResize = 16,
		AdjustPan = 32,
	}

	public enum MeasureSpecMode
	{
		Unspecified = 0,
		Exactly = 0x40000000,
		AtMost = unchecked ((int) 0x80000000),
	}

	public enum MotionEventActions
	{
		Down = 0,
		Up = 1,
		Move = 2,
		Cancel = 3,
	}

	public sealed class MotionEvent : Java.Lang.Object
	{
		readonly float x, y;

		public MotionEvent (MotionEventActions action, float x, float y)
		{
			Action = action;
			this.x = x;
			this.y = y;
		}

		public MotionEventActions Action { get; }
		public float GetX () => x;
		public float GetY () => y;
		public float RawX => x;
		public float RawY => y;
	}

	public interface IMenuItem : IJavaObject
	{
		int ItemId { get; }
	}

	/// <summary>The activity's or dialog's window: its title and soft-input mode.</summary>
	public class Window : Java.Lang.Object
	{
		public string Title { get; set; }
		public SoftInput SoftInputMode { get; private set; }

		public void SetTitle (string title) => Title = title;
		public void SetSoftInputMode (SoftInput mode) => SoftInputMode = mode;
	}

	public class LayoutInflater : Java.Lang.Object
	{
		readonly Context context;

		LayoutInflater (Context context)
		{
			this.context = context;
		}

		public static LayoutInflater From (Context context) => new LayoutInflater (context);

		/// <summary>Builds the views of a layout resource (the app's res/layout file): one widget an element, with its id and size.</summary>
		public View Inflate (int resource, ViewGroup root, bool attachToRoot)
		{
			var resources = Android.Content.Res.Resources.System;
			if (!resources.Layouts.TryGetValue (resource, out var path))
				throw new Android.Content.Res.Resources.NotFoundException ("Layout resource ID #0x" + resource.ToString ("x"));
			var view = Build (System.Xml.Linq.XDocument.Load (path).Root, root, resources);
			if (attachToRoot)
				root?.AddView (view);
			return view;
		}

		View Build (System.Xml.Linq.XElement element, ViewGroup parent, Android.Content.Res.Resources resources)
		{
			System.Xml.Linq.XNamespace android = "http://schemas.android.com/apk/res/android";
			var type = typeof (View).Assembly.GetType ("Android.Widget." + element.Name.LocalName) ?? typeof (View).Assembly.GetType ("Android.Views." + element.Name.LocalName);
			var view = (View) Activator.CreateInstance (type, context);
			var id = (string) element.Attribute (android + "id");
			if (id != null && resources.Ids.TryGetValue (id.Substring (id.IndexOf ('/') + 1), out var value))
				view.Id = value;
			int Size (string name) => (string) element.Attribute (android + name) switch {
				"match_parent" or "fill_parent" or null => ViewGroup.LayoutParams.MatchParent,
				"wrap_content" => ViewGroup.LayoutParams.WrapContent,
				string dp => (int) (float.Parse (dp.Replace ("dp", ""), System.Globalization.CultureInfo.InvariantCulture) * resources.DisplayMetrics.Density),
			};
			var paramsType = parent?.GetType ().GetNestedType ("LayoutParams") ?? typeof (ViewGroup.LayoutParams);
			view.LayoutParameters = (ViewGroup.LayoutParams) Activator.CreateInstance (paramsType, Size ("layout_width"), Size ("layout_height"));
			if (view is ViewGroup group)
				foreach (var child in element.Elements ())
					group.AddView (Build (child, group, resources));
			return view;
		}
	}
}
