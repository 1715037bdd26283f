/*
 * Shows the progress of transferring stops, with a title chosen by whether the view model is in
 * send or receive mode. Appearing and disappearing are passed on to the view model. On every
 * appearance the content is rebuilt from a detail section (stop count row, separator, message
 * text) and a bottom block (info bar with progress bar, button bar with Done). The virtual
 * builders let subclasses replace either section, and Done simply navigates back.
 */
using System;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Ui.Views.Helpers;
using Xamarin.Forms;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.UiControls.XamlControls;
using PageButtonBar = Ralbebex.Mobile.UiControls.CSharpControls.PageButtonBar;

namespace Ralbebex.Mobile.Ui.Views
{
    public class TransferStopsPage : MlxViewBase
    {
        public TransferStopsViewModel ViewModel => (TransferStopsViewModel)XViewModel;

        public TransferStopsPage(TransferStopsViewModel viewModel) : base(viewModel) { }

        protected override void OnAppearing()
        {
            // The view model is notified first, so TransferStopsMode is current when the title is
            // chosen.
            ViewModel.ViewOnAppearing();
            if (ViewModel.TransferStopsMode == TransferStopsMode.Send)
            {
                Title = Localization.GetString("TransferStops_Title");
            }
            else
            {
                Title = Localization.GetString("TransferStops_ReceiveTitle");
            }
            base.OnAppearing();
            // Content is rebuilt on each appearance, so the views are new each time the page is
            // shown.
            Content = BuildPage();
        }

        protected override void OnDisappearing()
        {
            ViewModel.ViewOnDisappearing();
            base.OnDisappearing();
        }

        protected virtual StackLayout BuildPage()
        {
            var view = new VerticalStackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    GetDetailSectionView(),

                    CreateBottomBlock()
                }
            };
            return view;
        }

        protected virtual View CreateBottomBlock()
        {
            var layout = new VerticalStackLayout
            {
                VerticalOptions = LayoutOptions.End,
                Children =
                {
                    BuildInfoBar(),
                    BuildButtonBar()
                },
            };

            return layout;
        }

        protected override PageButtonBar BuildButtonBar()
        {
            var bar = base.BuildButtonBar();
            // Adds Done to whatever buttons the base bar already provides.
            bar.AddDoneButton(OnDone);
            return bar;
        }

        protected BoxView GetSeparator()
        {
            return new XSeparator(3, "CellOutlineColor");
        }

        protected PageInfoBar BuildInfoBar()
        {
            var bar = new PageInfoBar();
            bar.LeftLabelPath = "InfoLabelLeft";
            bar.RightLabelPath = "InfoLabelRight";
            // The progress bar binds text, value and visibility by path. It also gets a delegate
            // that reads ViewModel.Progress directly.
            bar.AddProgressBar("ProgressBarText", "Progress", "ProgressIsVisible",
                () => ViewModel.Progress);
            bar.SetBinding(Page.PaddingProperty, "InfoPadding");
            bar.SetBinding(VisualElement.BackgroundColorProperty, "InfoBackColor");
            // Clips children so the progress bar cannot draw outside the bar.
            bar.IsClippedToBounds = true;
            return bar;
        }

        protected void OnDone()
        {
            ViewModel.NavigateBackwards();
        }

        protected virtual StackLayout GetDetailSectionView()
        {
            var messageLabel = new Label { VerticalOptions = LayoutOptions.CenterAndExpand };
            messageLabel.FontSize = Device.GetNamedSize(NamedSize.Medium, messageLabel);
            messageLabel.SetBinding(Label.TextProperty, "MessageAreaText");
            // The top margin of 50 separates the message from the stop count row and the separator
            // above it.
            messageLabel.Margin = new Thickness(0, 50, 0 , 0);
            var stopsLayout = PageUtil.BuildRow("StopCountLabel", "StopCount", true);
            stopsLayout.Margin = new Thickness(0,0,5,5);

            var layout = new VerticalStackLayout
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(25, 25, 10, 5),
                Children =
                {
                    stopsLayout,
                    GetSeparator(),
                    messageLabel
                }
            };

            return layout;
        }
    }
}
