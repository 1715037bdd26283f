/*
 * Rounded button for one filter menu row: its content is built from the row's text and count
 * paths, and a tap runs the row's action as a command. A tap also climbs from the inner button
 * three parents up to a stack layout and calls RestoreColor on every FilterButton inside that
 * stack's LabelViewLayout children.
 */
using System;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Views.Helpers;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.UiElements
{
  public class FilterButton : ContentButton
  {
    public FilterButton(FilterMenuRow row)
    {
      // Both platform values are equal, so padding is 10 and height 30 everywhere.
      var padding = ExtDevice.OnPlatform(10, 10);
      Padding = new Thickness(0, padding, 0, padding);
      HeightRequest = ExtDevice.OnPlatform(30,30);
      CornerRadius = 10;
      IFormatService formatService = Resolver.Resolve<IFormatService>();
      BackgroundColor = formatService.GetColor("Filter_ButtonColor");
      BorderColor = formatService.GetColor("Filter_ButtonBorderColor");
      Content = PageUtil.BuildRow(row.TextPath, row.CountPath, true);
      TapGestureRecognizer tgr = new TapGestureRecognizer()
      {
        Command = new Command(row.Action)
      };
      tgr.Tapped += OnButtonTapped;
      AddGestureRecognizer(tgr);
      if(row.AutomationId != null)
        innerButton.AutomationId = row.AutomationId;
    }

    protected virtual void OnButtonTapped(object sender, EventArgs evt)
    {
      // A sender that is not an InnerButton, or no stack layout at that depth, leaves all colors
      // as they are.
      if (sender is InnerButton buttonSent)
      {
        if (buttonSent.Parent?.Parent?.Parent is StackLayout layout)
        {
          layout.Children.ForEach((child) =>
          {
            if (child is LabelViewLayout labelViewLayout)
            {
              labelViewLayout.Children.ForEach((innerChild) =>
              {
                if (innerChild is FilterButton fb)
                {
                  fb.RestoreColor();
                }
              });
            }
          });
        }
      }
    }
  }
}
