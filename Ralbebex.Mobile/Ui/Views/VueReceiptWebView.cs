/*
 * A receipt web view that adds a continue button below the web layout. The layout reports its
 * generated HTML through a callback, which stores the latest copy. On click, the button disables
 * itself, injects the format's CSS into that HTML, and hands the result to the layout's
 * UserFinished. Back navigation depends on the backAllowed flag passed in.
 */
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Ui.Views;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Ralbebex.Mobile.Ui.Core;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Core.Messages;

namespace Ralbebex.Mobile.Ui.Views
{
  internal class VueReceiptWebView : ReceiptWebView
  {
    private bool BackAllowed;

    public VueReceiptWebView(VueReceiptViewModel viewModel, Func<Task> callback, bool backAllowed) : base(viewModel, callback)
    {
      BackAllowed = backAllowed;
    }

    /// <summary>
    /// When back is allowed, this returns false without calling the base; otherwise the base class
    /// decides.
    /// </summary>
    protected override bool OnNavigationBack()
    {
      if (BackAllowed)
      {
        return false;
      }
      else
      {
        return base.OnNavigationBack();
      }
    }

    protected override WebViewLayout BuildPage(SyncResponseReceiptFormat format)
    {
      string generatedHTML = null;

      var layout = new WebViewLayout(this);

      var continueButton = new Xamarin.Forms.Button
      {
        BackgroundColor = Formatter.GetColor("SubmitButton_BackgroundColor"),
        BorderColor = Formatter.GetColor("SubmitButton_BorderColor"),
        TextColor = Formatter.GetColor("SubmitButton_TextColor")
      };
      continueButton.SetBinding(Xamarin.Forms.Button.TextProperty, "ButtonText");

      layout.SetFinalHTMLAction((html) =>
      {
        // Holds the most recent HTML. If the button is clicked before any arrives, a null value is
        // passed on through AddCss.
        generatedHTML = html;
      });

      continueButton.Clicked += (o, w) =>
      {
        // Disabling the button before finishing keeps a second tap from submitting again.
        continueButton.IsEnabled = false;
        // if we have the formatter style, then let's go add the stylesheet in
        var html_string = AddCss(generatedHTML, format);

        layout.UserFinished(html_string);
      };

      layout.Children.Add(continueButton);
      return layout;
    }

    protected string AddCss(string html, SyncResponseReceiptFormat format)
    {
      // With no format or an empty Style, the HTML is returned unchanged.
      if (!String.IsNullOrEmpty(format?.Style))
      {
        try
        {
          // Style is Base64-encoded UTF-8 text. Invalid Base64 throws here, and the catch below
          // logs it and returns the HTML unchanged.
          var css_string = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(format.Style));
          var head_tag   = "<html>";

          // Only the exact text "<html>" matches. A tag with attributes is not found, and the HTML
          // is then returned as is.
          var location = html.IndexOf(head_tag);
          if (location >= 0)
          {
            // The style block is inserted right after the opening tag. For example,
            // "<html><body>x</body></html>" with CSS "p{}" becomes
            // "<html><head><style>\np{}\n</style></head><body>x</body></html>".
            var builder = new List<String>() { head_tag, "<head><style>\n", css_string, "\n</style></head>", html.Substring(location + head_tag.Length) };
            return String.Join("", builder);
          }
        }
        catch(Exception ex)
        {
          Logger.Error(ex, "Error adding CSS to receipt");
        }
      }

      return html;
    }


  }

}
