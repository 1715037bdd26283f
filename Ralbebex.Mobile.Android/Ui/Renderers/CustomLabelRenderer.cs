/*
 * Replaces the renderer for every Xamarin.Forms Label on Android. When the label's text parses as
 * hyperlink markdown, the native TextView gets a spannable string built from the parse result and
 * a LinkMovementMethod, so the link responds to taps. Both overrides skip all work once the native
 * control's Java handle has been released.
 */
using System;
using System.ComponentModel;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Android.Content;
using Android.Text;
using Android.Text.Method;

using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Ui.FieldData.Views;
using GARVEVEX.Foundation.Ui.ThirdParty.Extensions;
using Ralbebex.Mobile.Android.Ui.Renderers;

[assembly: ExportRenderer (typeof(Label), typeof(CustomLabelRenderer))]
namespace Ralbebex.Mobile.Android.Ui.Renderers
{
	public class CustomLabelRenderer : LabelRenderer
    {
        private ILoggerService Logger = Resolver.Resolve<ILoggerService>();

		public CustomLabelRenderer(Context context) : base(context) {
		}
		
		public CustomLabelRenderer () : base(null)
        {
        }
		
		protected override void OnElementChanged (ElementChangedEventArgs<Label> e)
        {
			if (!ControlDisposed)
			{
				base.OnElementChanged (e);
				if (Element == null)
					return;
				// Parsing happens only when an element is attached, not on later property changes.
				var hmInfo = Routing.Helpers.PropExtHyperlinkMarkdownParser.ParseHyperlink(Element.Text);
				if(hmInfo.IsHyperlink)
				{
					var linkableText = Utils.ComposeSpannableString(hmInfo);
					Control.TextFormatted = linkableText;
					// The TextView's TextSize setter takes scaled pixels, so the element's
					// FontSize is applied in those units.
					Control.TextSize = (float)Element.FontSize;
					// Clickable spans respond to touches only with a LinkMovementMethod in place.
					Control.MovementMethod = new LinkMovementMethod();
					
				}
			}
		}
		
		protected override void OnElementPropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			if(!ControlDisposed)
			{
				base.OnElementPropertyChanged (sender, e);
			}
        }

		bool ControlDisposed
		{
			get
			{
				// True only when a control exists but its Java handle is zero. Before the control
				// is created this is false, so the first OnElementChanged still runs.
				return Control != null && Control.Handle == IntPtr.Zero;
			}
		}
    }
}
