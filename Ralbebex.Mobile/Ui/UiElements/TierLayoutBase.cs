/*
 * Builds an abstract horizontal tier row from a left icon block, a middle text column and a right
 * status column, each produced by a virtual builder that subclasses can override. The constructor
 * stores the callbacks, adds tap recognizers to the row and builds the three blocks, then binds
 * Tag to TierId and IsSelected to IsSelected. Single and double taps share TapHandled: a single
 * tap defers its disclose by 400 ms, and HandleDoubleTap sets the flag so that a pending disclose
 * is skipped. Tapping the left block toggles selection through the select callback. Static helpers
 * build the labels and the two-column measure grids.
 */
using System;
using Ralbebex.Mobile.Ui.Core.Views;
using Xamarin.Forms;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Core.Utils;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;


namespace Ralbebex.Mobile.Ui.UiElements
{
    public abstract class TierLayoutBase : TaggedStackLayout
    {
        protected const int DefaultSpacing = 5;
        /// <summary>
        /// The right column uses this fixed width as both its WidthRequest and its
        /// MinimumWidthRequest.
        /// </summary>
        public const int RightBlockWidth = 80;


        protected static Xamarin.Forms.Application App { get { return Xamarin.Forms.Application.Current; } }
        protected Action<string> TierDiscloseAction { get; set; }
        protected Action<string, bool> TierSelectAction { get; set; }
        protected Action<string> TierDrillDownAction { get; set; }
        /// <summary>
        /// This is true when any callback was passed. List items then tail-truncate their text
        /// lines, while other tiers word-wrap.
        /// </summary>
        public bool ListItem { get; set; }

        public static readonly BindableProperty IsSelectedProperty = BindablePropertyUtil.Create<bool>("IsSelected", typeof(TierLayoutBase));

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }
        
        /// <summary>
        /// Shared by HandleTap and HandleDoubleTap so that a double tap can cancel the deferred
        /// disclose.
        /// </summary>
        private bool TapHandled { get; set; }
        /// <summary>
        /// The icon is bound to IconImage and its text to IconText, and the text shows only while
        /// IsNotSelected is true.
        /// </summary>
        protected IconPlusText IconPlusText { get; } = new IconPlusText() { ImagePath = "IconImage", TextPath = "IconText", TextIsVisblePath = "IsNotSelected" };


        public TierLayoutBase(Action<string> disclose = null, Action<string> drillDown = null, Action<string, bool> select = null)
        {
            AutomationId = "Tier";

            // Disclose and drill-down fall back to NoOp, so they are never null and both tap
            // recognizers are always added. Select stays null when it is omitted, and
            // LeftBlock_Tapped checks for that. ListItem still reflects the arguments as they were
            // passed.
            TierDiscloseAction = disclose ?? NoOp;
            TierDrillDownAction = drillDown ?? NoOp;
            TierSelectAction = select;
            ListItem = (disclose != null) || (drillDown != null) || (select != null);

            // This call must follow the assignments above, because it checks those properties for
            // null.
            SetupTapGestureRecognizers();

            Orientation = StackOrientation.Horizontal;

            // These virtual builders run from the base constructor, so subclass overrides run
            // before the subclass constructor body. Only the subclass's field and property
            // initializers have run by then.
            Children.Add(BuildLeftBlock());
            Children.Add(BuildMiddleBlock());
            Children.Add(BuildRightBlock());

            // Set binding on this layout so that Tier ID is accessible
            this.SetBinding(TagProperty, "TierId");
            this.SetBinding(IsSelectedProperty, "IsSelected");
        }

        protected virtual StackLayout BuildLeftBlock()
        {
            var layout = new VerticalStackLayout()
            {
                HorizontalOptions = LayoutOptions.Start,

                Children =
                {
                    new XSpacer(1),
                    IconPlusText,
                    new XSpacer(5)
                }
            };

            // The left block carries its own TierId tag because LeftBlock_Tapped reads the id from
            // the tapped block, not from the row.
            layout.SetBinding(TagProperty, "TierId");

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += LeftBlock_Tapped;
            layout.GestureRecognizers.Add(tapGestureRecognizer);

            return layout;
        }

        private void LeftBlock_Tapped(object sender, EventArgs e)
        {
            // Selection toggles only when the block's tag is a string, the binding context is a
            // SwipeTierModelBase with selection enabled, and a select callback exists. The new
            // state is then passed to that callback.
            var tierLayout = sender as TaggedStackLayout;
            if (tierLayout != null)
            {
                var tierId = tierLayout.Tag as string;
                if (tierId != null)
                {
                    var model = BindingContext as Models.SwipeTierModelBase;
                    if (model != null && model.IsSelectionDisabled == false && TierSelectAction != null)
                    {
                        IsSelected = !IsSelected;

                        TierSelectAction(tierId, IsSelected);
                    }
                }
            }
        }

        protected virtual StackLayout BuildMiddleBlock()
        {
            var middleLayout = new VerticalStackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,

                Children =
                {
                    new XSpacer(5),
                    BuildMainTextLabel(),

                    BuildInfoText1Label(),
                    BuildInfoText2Label(),
                    BuildOptionalText1Label(),
                    BuildOptionalText2Label(),

                    new XSpacer(5)
                }
            };

            middleLayout.SetBinding(TagProperty, "TierId");

            return middleLayout;
        }

        protected virtual View BuildMainTextLabel()
        {
            // Once the MainTextFontAttr binding supplies a value, it takes precedence over the
            // None passed here.
            return CreateLabel("Tier_MainText", "MainText", ListItem ? LineBreakMode.TailTruncation : LineBreakMode.WordWrap, NamedSize.Medium,
                                FontAttributes.None, "MainTextFontAttr");
        }

        protected virtual View BuildInfoText1Label()
        {
            return CreateLabel("Tier_InfoText1", "InfoText1", ListItem ? LineBreakMode.TailTruncation : LineBreakMode.WordWrap);
        }

        protected virtual View BuildInfoText2Label()
        {
            return CreateLabel("Tier_InfoText2", "InfoText2", ListItem ? LineBreakMode.TailTruncation : LineBreakMode.WordWrap);
        }

        protected virtual View BuildOptionalText1Label()
        {
            return CreateLabel("Tier_OptionalText1", "OptionalText1", (ListItem ? LineBreakMode.TailTruncation : LineBreakMode.WordWrap));
        }
        protected virtual View BuildOptionalText2Label()
        {
            return CreateLabel("Tier_OptionalText2", "OptionalText2", (ListItem ? LineBreakMode.TailTruncation : LineBreakMode.WordWrap));
        }

        private void HandleTap(object sender, EventArgs e)
        {
            // A single tap clears the flag and defers the disclose by 400 ms. If HandleDoubleTap
            // sets the flag before the timer fires, the disclose is dropped and only the
            // drill-down runs.
            TapHandled = false;

            GARVEVEX.Foundation.Ui.Core.Utils.Timer.OneShot(400, () =>
            {
                if (!TapHandled)
                {
                    TapHandled = true;

                    HandleTap(sender, TierDiscloseAction);
                }
            });
        }

        private void HandleDoubleTap(object sender, EventArgs e)
        {
            TapHandled = true;

            HandleTap(sender, TierDrillDownAction);
        }

        /// <summary>
        /// The sender is the row, because both recognizers are attached to the row itself. A sender
        /// that is not a tier, or a tag that is not a string, makes the tap do nothing.
        /// </summary>
        protected void HandleTap(object sender, Action<string> action)
        {
            if (action != null)
            {
                var tierLayout = sender as TierLayoutBase;
                if (tierLayout != null)
                {
                    var tierId = tierLayout.Tag as string;
                    if (tierId != null)
                    {
                        action(tierId);
                    }
                }
            }
        }

        /// <summary>
        /// The right column holds a RoutingStatusLabel built with StatusText and Status, followed
        /// by the lower-right block that subclasses replace. It has 5 units of right padding.
        /// </summary>
        protected virtual StackLayout BuildRightBlock()
        {
            return new VerticalStackLayout()
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                MinimumWidthRequest = RightBlockWidth,
                WidthRequest = RightBlockWidth,
                Padding = new Thickness(0, 0, DefaultSpacing, 0),

                Children =
                {
                    new XSpacer(DefaultSpacing),
                    new RoutingStatusLabel("StatusText", "Status"),
                    new XSpacer(DefaultSpacing),
                    BuildLowerRightBlock()
                }
            };
        }

        protected virtual View BuildLowerRightBlock()
        {
            // By default the lower-right area is just a spacer.
            return new XSpacer(DefaultSpacing);
        }

        /// <summary>
        /// The font size is resolved from the named size for this label after construction. When
        /// attributesPath is given, that binding supersedes the attributes argument.
        /// </summary>
        protected static Label CreateLabel(string id, string textPath,
            LineBreakMode lineBreakMode = LineBreakMode.TailTruncation, NamedSize size = NamedSize.Small, FontAttributes attributes = FontAttributes.None, string attributesPath = null)
        {
            var label = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = lineBreakMode,
                FontAttributes = attributes,
                AutomationId = id

            };

            label.FontSize = Device.GetNamedSize(size, label);
            label.SetBinding(Label.TextProperty, textPath);
            if (attributesPath != null)
            {
                label.SetBinding(Label.FontAttributesProperty, attributesPath);
            }

            return label;
        }

        /// <summary>
        /// Fills one row of a two-column measure grid. With a non-blank label, the name goes in
        /// column 0 and the value in column 1. With a blank label, only the value is added,
        /// spanning both columns. The label argument only chooses this arrangement, while the name
        /// text comes from the leftPath binding.
        /// </summary>
        protected static void BuildMeasureLineBlock(string id, string label, Grid grid, string leftPath, string rightPath, double leftWidth, double rightWidth, int row)
        {
            var rightLabel = BuildMeasureValueLabel(id, rightPath, rightWidth);

            if (!string.IsNullOrWhiteSpace(label))
            {
                grid.Children.Add(BuildMeasureNameLabel(id, leftPath, leftWidth), 0, row);
                grid.Children.Add(rightLabel, 1, row);
            }
            else
            {
                grid.Children.Add(rightLabel, 0, row);
                Grid.SetColumnSpan(rightLabel, 2);
            }
        }

        /// <summary>
        /// The name label is left-aligned and micro-size, and it tail-truncates within the
        /// requested width.
        /// </summary>
        protected static Label BuildMeasureNameLabel(string id, string textPath, double width)
        {   
            var label = new Label()
            {
                HorizontalTextAlignment = TextAlignment.Start,
                LineBreakMode = LineBreakMode.TailTruncation,
                WidthRequest = width,
                AutomationId = id + "_Label"
            };
            label.FontSize = Device.GetNamedSize(NamedSize.Micro, label);
            label.SetBinding(Label.TextProperty, textPath);
            return label;
        }

        /// <summary>
        /// The value label is bold and right-aligned, and its minimum width equals its requested
        /// width so that it is not squeezed below it.
        /// </summary>
        protected static Label BuildMeasureValueLabel(string id, string textPath, double width)
        {
            var label = new Label()
            {
                HorizontalTextAlignment = TextAlignment.End,
                LineBreakMode = LineBreakMode.TailTruncation,
                WidthRequest = width,
                MinimumWidthRequest = width,
                AutomationId = id,
                FontAttributes  = FontAttributes.Bold
            };
            label.FontSize = Device.GetNamedSize(NamedSize.Micro, label);
            label.SetBinding(Label.TextProperty, textPath);
            return label;
        }

        /// <summary>
        /// Creates a grid with an auto-width name column, a star value column and no column
        /// spacing. It adds numOfRows auto-height rows, so a count of zero or less leaves no rows.
        /// </summary>
        protected static Grid BuildLowerRightBlockGrid(int numOfRows, int width)
        {
            var grid = new Grid()
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                WidthRequest = width,
                ColumnSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                },
            };

            for (int i= 0; i<numOfRows; i++)
            {
                grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            }

            return grid;
        }

        /// <summary>
        /// This shorthand uses Small size, no font attributes and no attribute binding.
        /// </summary>
        protected static Label CreateLabel(string id, string textPath, LineBreakMode lineBreakMode)
        {
            return CreateLabel(id, textPath, lineBreakMode, NamedSize.Small);
        }

        /// <summary>
        /// Used in place of an omitted disclose or drill-down callback.
        /// </summary>
        private static void NoOp(string tierId)
        {
        }

        /// <summary>
        /// Attaches a one-tap recognizer for disclose and a two-tap recognizer for drill-down to
        /// the row itself, each only when its callback is non-null.
        /// </summary>
        protected void SetupTapGestureRecognizers()
        {
            if (TierDiscloseAction != null)
            {
                TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.Tapped += HandleTap;
                GestureRecognizers.Add(tapGestureRecognizer);
            }

            if (TierDrillDownAction != null)
            {
                TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.NumberOfTapsRequired = 2;
                tapGestureRecognizer.Tapped += HandleDoubleTap;
                GestureRecognizers.Add(tapGestureRecognizer);
            }
        }
    }
}
