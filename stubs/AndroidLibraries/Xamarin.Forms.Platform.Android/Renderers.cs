// Stand-in for Xamarin.Forms.Platform.Android: the renderer base classes the app derives from; no renderer draws on this machine.
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Android.Content;
using Android.Views;
using Android.Widget;
using AView = Android.Views.View;

namespace Xamarin.Forms.Platform.Android
{
	public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
	{
		public ElementChangedEventArgs (TElement oldElement, TElement newElement)
		{
			OldElement = oldElement;
			NewElement = newElement;
		}

		public TElement OldElement { get; }
		public TElement NewElement { get; }
	}

	public abstract class VisualElementRenderer<TElement> : FrameLayout where TElement : VisualElement
	{
		protected VisualElementRenderer (Context context) : base (context)
		{
		}

		public TElement Element { get; private set; }

		public void SetElement (TElement element)
		{
			var old = Element;
			if (old != null)
				old.PropertyChanged -= OnElementPropertyChanged;
			Element = element;
			if (element != null)
				element.PropertyChanged += OnElementPropertyChanged;
			OnElementChanged (new ElementChangedEventArgs<TElement> (old, element));
		}

		protected virtual void OnElementChanged (ElementChangedEventArgs<TElement> e)
		{
		}

		protected virtual void OnElementPropertyChanged (object sender, PropertyChangedEventArgs e)
		{
		}
	}

	public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
	{
		protected ViewRenderer (Context context) : base (context)
		{
		}

		public TNativeView Control { get; private set; }

		protected void SetNativeControl (TNativeView control)
		{
			Control = control;
			AddView (control);
		}
	}

	public class LabelRenderer : ViewRenderer<Label, TextView>
	{
		public LabelRenderer (Context context) : base (context)
		{
		}

		protected override void OnElementChanged (ElementChangedEventArgs<Label> e)
		{
			if (e.NewElement != null && Control == null)
				SetNativeControl (new TextView (Context));
			base.OnElementChanged (e);
		}
	}

	public class FormsEditText : EditText
	{
		public FormsEditText (Context context) : base (context)
		{
		}
	}

	public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
	{
		public EntryRenderer (Context context) : base (context)
		{
		}

		protected override void OnElementChanged (ElementChangedEventArgs<Entry> e)
		{
			if (e.NewElement != null && Control == null)
				SetNativeControl (new FormsEditText (Context));
			base.OnElementChanged (e);
		}
	}

	public class EditorRenderer : ViewRenderer<Editor, FormsEditText>
	{
		public EditorRenderer (Context context) : base (context)
		{
		}

		protected override void OnElementChanged (ElementChangedEventArgs<Editor> e)
		{
			if (e.NewElement != null && Control == null)
				SetNativeControl (new FormsEditText (Context));
			base.OnElementChanged (e);
		}
	}

	public class FrameRenderer : VisualElementRenderer<Frame>
	{
		public FrameRenderer (Context context) : base (context)
		{
		}
	}

	public class ListViewRenderer : ViewRenderer<ListView, global::Android.Widget.ListView>
	{
		public ListViewRenderer (Context context) : base (context)
		{
		}

		protected override void OnElementChanged (ElementChangedEventArgs<ListView> e)
		{
			if (e.NewElement != null && Control == null)
				SetNativeControl (new global::Android.Widget.ListView (Context));
			base.OnElementChanged (e);
		}
	}

	public class NavigationRenderer : VisualElementRenderer<NavigationPage>
	{
		public NavigationRenderer (Context context) : base (context)
		{
		}

		protected virtual Task<bool> OnPushAsync (Page view, bool animated) => Task.FromResult (true);
		protected virtual Task<bool> OnPopViewAsync (Page page, bool animated) => Task.FromResult (true);
		protected virtual Task<bool> OnPopToRootAsync (Page page, bool animated) => Task.FromResult (true);
	}

	public class CellRenderer
	{
		protected virtual AView GetCellCore (Cell item, AView convertView, ViewGroup parent, Context context) => convertView ?? new LinearLayout (context);
	}

	public class TextCellRenderer : CellRenderer
	{
	}

	public class ImageCellRenderer : TextCellRenderer
	{
	}

	public class ViewCellRenderer : CellRenderer
	{
	}

	public static class PlatformExtensions
	{
		public static global::Android.Graphics.Color ToAndroid (this Color self) =>
			self.IsDefault ? global::Android.Graphics.Color.Black : new global::Android.Graphics.Color ((byte) (self.R * 255), (byte) (self.G * 255), (byte) (self.B * 255), (byte) (self.A * 255));

		public static float ToPixels (this Context self, double dp) => (float) Math.Round (dp * (self?.Resources ?? global::Android.Content.Res.Resources.System).DisplayMetrics.Density);

		public static global::Android.App.Activity GetActivity (this Context self) => self as global::Android.App.Activity;

		public static float ToScaledPixel (this Font self) => (float) (self.FontSize > 0 ? self.FontSize : Device.GetNamedSize (self.NamedSize, typeof (Label)));

		public static void RemoveFromParent (this AView view) => (view?.Parent as ViewGroup)?.RemoveView (view);
	}
}
