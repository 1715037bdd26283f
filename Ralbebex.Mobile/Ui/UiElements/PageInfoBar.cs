/*
 * Horizontal bar at the bottom of a page holding a left and a right bold label, whose text can be
 * set directly or bound by path. AddProgressBar can put a progress display in front of them. It
 * stacks a separator line, a lighter background bar, a foreground bar sized from a callback and a
 * centered text label in a relative layout. The children list is shared by all index-based
 * members, so they see a different first child once the bar is inserted.
 */
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Ui.Interfaces;
using System.Linq;
using Ralbebex.Mobile.UiControls.XamlControls;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.UiElements
{
    public class PageInfoBar : StackLayout
    {
        public delegate double GetProgress();

        public IFormatService Formatter { get; set; }

        /// <summary>
        /// The text and path setters address children by index: 0 is left and the last child is
        /// right. After AddProgressBar, index 0 is the progress wrapper, and the left setters
        /// silently do nothing.
        /// </summary>
        public string LeftLabelText
        {
            set { SetChild(0, value); }
        }

        public string RightLabelText
        {
            set { SetChild(Children.Count - 1, value); }
        }

        public string LeftLabelPath
        {
            set { SetBinding(0, value); }
        }

        public string RightLabelPath
        {
            set { SetBinding(Children.Count - 1, value); }
        }

        public PageInfoBar()
        {
            // Must be resolved before the labels are built, since BuildLabel reads the status text
            // color from it.
            Formatter = Resolver.Resolve<IFormatService>();

            Padding = new Thickness(5, 5);
            Orientation = StackOrientation.Horizontal;
            VerticalOptions = LayoutOptions.End;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            BackgroundColor = Application.Current.GetResourceColor("InfoBarBackgroundColor");
            // Left label at index 0 and right label at index 1; the setters and GetChildAt rely on
            // this order.
            Children.Add(BuildLabel(LayoutOptions.StartAndExpand, "PageInfoBar_LeftLabel"));
            Children.Add(BuildLabel(LayoutOptions.EndAndExpand, "PageInfoBar_RightLabel"));
        }

        protected Label BuildLabel(LayoutOptions horizontalOption, string automationId)
        {
            // Dual apps get tail truncation and others no wrap, so both keep the text on one line.
            // Text starts empty until it is set or bound.
            Label label = new Label()
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Micro, this),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = horizontalOption,
                LineBreakMode = Resolver.Resolve<IPlatformSpecificService>().IsDualApp() ? LineBreakMode.TailTruncation : LineBreakMode.NoWrap,
                TextColor = Formatter.GetStatusTextColor(),
                Text = "",
                AutomationId = automationId
            };

            return label;
        }

        public void SetBinding(int index, string textPath, string isVisiblePath = null)
        {
            // An index beyond the children throws from ElementAt, while a child that is not a
            // Label, such as the progress wrapper, is skipped without error. The visibility
            // binding is only added when a path is given.
            Label label = Children.ElementAt(index) as Label;
            if (label != null)
            {
                label.SetBinding(Label.TextProperty, textPath);
                if (isVisiblePath != null)
                {
                    label.SetBinding(Label.IsVisibleProperty, isVisiblePath);
                }
            }
        }

        protected void SetChild(int index, string text)
        {
            Label label = Children.ElementAt(index) as Label;
            if (label != null)
            {
                label.Text = text;
            }
        }

        public Label GetChildAt(int index)
        {
            // Only the first two positions are served. After a progress bar is inserted, index 0
            // yields null because the wrapper is not a Label, and index 1 is the left label.
            if (index < 0 || index > 1)
            {
                return null;
            }

            return Children.ElementAt(index) as Label;
        }

        public void AddProgressBar(string textPropName, string progressPropName, string isVisiblePropName, GetProgress getProgress)
        {
            StackLayout wrapper = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // Keeps the wrapper's requested width equal to the bar's own width on every width
            // change.
            this.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "Width")
                {
                    wrapper.WidthRequest = this.Width;
                }
            };

            Color normalColor = Application.Current.GetResourceColor("ProgressBarColor");
            // The background bar uses a lighter variant of the progress color, with 0.4 passed to
            // the formatter, so the unfilled part stays visible behind the filled part.
            Color crossBarColor = Formatter.LighterColor(normalColor, 0.4);

            Label measureLabel = new Label
            {
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                AutomationId = "PageInfoBar_ProgressLabel"
            };
            measureLabel.SetBinding(Label.TextProperty, textPropName);

            var labelSeparator = new XSeparator((measureLabel).HeightRequest, "CellOutlineColor");

            var bgBar = new BoxView
            {
                BackgroundColor = crossBarColor
            };

            var fgBar = new BoxView
            {
                BackgroundColor = normalColor
            };
            fgBar.SetBinding(BoxView.WidthRequestProperty, progressPropName);

            // Bars and text are inset by 4 on each side, so they use the width minus 8 and the
            // height minus 8; clipping hides anything outside the layout.
            RelativeLayout relativeLayout = new RelativeLayout { IsClippedToBounds = true };

            relativeLayout.Children.Add(labelSeparator,
                    Constraint.RelativeToParent((RelativeLayout p) => p.X),
                    Constraint.RelativeToParent((RelativeLayout p) => { return p.Y; }),
                    Constraint.RelativeToParent((RelativeLayout p) => { return p.Width; }));
            relativeLayout.Children.Add(bgBar,
                    Constraint.RelativeToParent((RelativeLayout p) => { return p.X + 4; }),
                    Constraint.RelativeToParent((RelativeLayout p) => { return p.Y + 4; }),
                    Constraint.RelativeToParent((RelativeLayout p) => { return p.Width - 8; }),
                    Constraint.RelativeToParent((RelativeLayout p) => { return p.Height - 8; }));
            relativeLayout.Children.Add(fgBar,
                    Constraint.RelativeToParent((RelativeLayout p) => { return p.X + 4; }),
                    Constraint.RelativeToParent((RelativeLayout p) => { return p.Y + 4; }),
                    Constraint.RelativeToParent((RelativeLayout p) =>
                    {
                        // getProgress is called each time the layout evaluates this constraint,
                        // which sets the foreground width alongside its bound WidthRequest.
                        double progress = getProgress();

                        //Make sure the bar is a least a few pixels so we can see the divider lines.
                        if (progress < 0.005)
                            progress = 0.005;

                        // For a 208-wide layout the track is 200, so 0.5 gives 100, and 0 is
                        // raised to 0.005, giving 1.
                        return (p.Width - 8) * progress;
                    }),
                    Constraint.RelativeToParent((RelativeLayout p) => { return p.Height - 8; }));
            // The text is added last so it is drawn on top of both bars.
            relativeLayout.Children.Add(measureLabel,
                    Constraint.RelativeToParent((RelativeLayout p) => { return p.X + 4; }),
                    Constraint.RelativeToParent((RelativeLayout p) => { return p.Y + 4; }),
                    Constraint.RelativeToParent((RelativeLayout p) => { return p.Width - 8; }),
                    Constraint.RelativeToParent((RelativeLayout p) => { return p.Height - 8; }));

            wrapper.SetBinding(StackLayout.IsVisibleProperty, isVisiblePropName);
            wrapper.Children.Add(relativeLayout);
            // Inserted at index 0, ahead of both labels, so it appears at the left.
            this.Children.Insert(0, wrapper);
        }
    }
}
