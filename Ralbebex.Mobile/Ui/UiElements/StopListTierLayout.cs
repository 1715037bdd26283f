/*
 * Builds a tier row for stop lists. It replaces the base middle column with an address block whose
 * label lines are each followed by a spacer, and it adds optional lines only when a binding path
 * is given. The lower-right area holds arrive and depart time rows. Each time row pairs a small
 * arrow icon with a micro-size label whose text, colour and visibility come from bindings. Inside
 * a ListView, the row's layout width is capped at the list's width.
 */
using System;
using Ralbebex.Mobile.Ui.Core.Views;
using Xamarin.Forms;


namespace Ralbebex.Mobile.Ui.UiElements
{
    public class StopListTierLayout : TierLayoutBase
    {
        /// <summary>
        /// This is the width and height of the arrow icons. It is also the height of the spacer
        /// beside them, so each time row keeps the icon's height.
        /// </summary>
        private const int TIME_ICON_SIZE = 8;

        /// <summary>
        /// This gap follows each label line in the address block. Because the auto-property
        /// initializer runs before the base constructor calls BuildMiddleBlock, the value is
        /// already set when that call happens.
        /// </summary>
        protected virtual double SpaceBetweenLabels { get; set; } = 5.0;

        public StopListTierLayout(Action<string> disclose = null, Action<string> drillDown = null, Action<string, bool> select = null)
            : base(disclose, drillDown, select)
        { }

        private XSpacer BuildInterLabelSpacer()
        {
            return new XSpacer(SpaceBetweenLabels);
        }

        protected override StackLayout BuildMiddleBlock()
        {
            // Both optional paths are non-null here, so both optional lines and their spacers are
            // always added.
            var middleLayout = BuildStopAddrLayout("MainText", "InfoText1", "InfoText2", "OptionalText1", "OptionalText2");
            middleLayout.SetBinding(TaggedStackLayout.TagProperty, "TierId");
            return middleLayout;
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            // When the row's grandparent is a ListView, the layout width is capped at the list's
            // width. For example, 420 offered inside a 360-wide list is laid out at 360.
            var listView = Parent?.Parent as ListView;
            if (listView != null)
            {
                base.LayoutChildren(x, y, Math.Min(width, listView.Width), height);
                return;
            }

            base.LayoutChildren(x, y, width, height);
        }

        /// <summary>
        /// A null path skips the line entirely, including its trailing spacer.
        /// </summary>
        private void AddOptionalLine(string id, StackLayout layout, string field)
        {
            if (field != null)
            {
                layout.Children.Add(CreateLabel(id, field));
                layout.Children.Add(BuildInterLabelSpacer());
            }
        }

        /// <summary>
        /// Builds a column that starts with a 5-unit spacer. Then come the medium, tail-truncated
        /// main text with font attributes bound to MainTextFontAttr and the two info lines, each
        /// followed by an inter-label spacer. Up to two optional lines follow.
        /// </summary>
        public StackLayout BuildStopAddrLayout(string namePropName, string info1PropName, string info2PropName,
            string optionalText1 = null, string optionalText2 = null)
        {
            var stackLayout = new VerticalStackLayout()
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Children =
                {
                    new XSpacer(5),
                    CreateLabel("Tier_MainText", namePropName, attributesPath: "MainTextFontAttr", lineBreakMode: LineBreakMode.TailTruncation, size: NamedSize.Medium),

                    BuildInterLabelSpacer(),
                    CreateLabel("Tier_InfoText1", info1PropName),
                    BuildInterLabelSpacer(),
                    CreateLabel("Tier_InfoText2", info2PropName),
                    BuildInterLabelSpacer()
                }
            };

            AddOptionalLine("Tier_OptionalText1", stackLayout, optionalText1);
            AddOptionalLine("Tier_OptionalText2", stackLayout, optionalText2);


            return stackLayout;
        }

        protected override View BuildLowerRightBlock()
        {
            return new VerticalStackLayout()
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,

                Children =
                {
                    BuildTimeInfo("Tier_ArriveTime", "BlueRightArrow.png", "ArriveTime", "ArriveTimeStatus", "ArriveTimeIsVisible"),
                    BuildTimeInfo("Tier_DepartTime", "BlueLeftArrow.png", "DepartTime", "DepartTimeStatus", "DepartTimeIsVisible"),
                }
            };
        }

        /// <summary>
        /// id becomes the label's AutomationId, and with an _Icon suffix it becomes the icon's
        /// AutomationId.
        /// </summary>
        private StackLayout BuildTimeInfo(string id, string imageName, string textPath,
            string statusPath, string visiblePath)
        {
            var icon = new XImage()
            {
                ImageName = imageName,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                HeightRequest = TIME_ICON_SIZE,
                WidthRequest = TIME_ICON_SIZE,
                AutomationId = $"{id}_Icon"
            };

            var label = new Label()
            {
                AutomationId = id,
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            label.SetBinding(Label.TextProperty, textPath);
            // The text colour follows the status value through TargetTimeStatusToColorConverter.
            label.SetBinding(Label.TextColorProperty, statusPath, converter: new Converters.TargetTimeStatusToColorConverter());

            var stackLayout = new HorizontalStackLayout()
            {
                HorizontalOptions = LayoutOptions.End,
                Children =
                {
                    icon,
                    new XSpacer(2, TIME_ICON_SIZE),
                    label
                }
            };

            // Label.IsVisibleProperty is the inherited VisualElement property, so this binding
            // shows or hides the whole row: icon, spacer and label.
            stackLayout.SetBinding(Label.IsVisibleProperty, visiblePath);

            return stackLayout;
        }
    }
}
