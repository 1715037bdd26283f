using Xamarin.Forms;
using Ralbebex.Mobile.Ui.Core.Views;

namespace Ralbebex.Mobile.Ui.UiElements
{
    /// <summary>
    /// Displays an image along with a text label.
    /// </summary>
    public class IconPlusText : RelativeLayout
    {
        protected XImage Image { get; }
        protected Label Label { get; }

        /// <summary>
        /// Sets a binding path for the image's image name property.
        /// </summary>
        public string ImagePath
        {
            set { Image.SetBinding(XImage.ImageNameProperty, value); }
        }

        /// <summary>
        /// Sets a binding path for the text property.
        /// </summary>
        public string TextPath
        {
            set { Label.SetBinding(Label.TextProperty, value); }
        }

        /// <summary>
        /// Sets a binding path for the label's visibility property.
        /// </summary>
        public string TextIsVisblePath
        {
            // The caption can be hidden through binding while the icon stays visible.
            set { Label.SetBinding(IsVisibleProperty, value); }
        }

        /// <summary>
        /// Constructs an empty image-plus-text view.
        /// </summary>
        public IconPlusText()
        {
            Image = new XImage
            {
                AutomationId = "Tier_Icon"
            };

            Label = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                AutomationId = "Tier_Icon_Text"
            };

            // The Label is added after the Image so it is drawn on top of it.
            InitializeComponent();
        }

        /// <summary>
        /// Performs one-time initialization.
        /// </summary>
        private void InitializeComponent()
        {
            AddCenteredChild(Image);

            Label.FontSize = Device.GetNamedSize(NamedSize.Small, Label);
            Label.SetDynamicResource(Label.TextColorProperty, "TextColor");
            AddCenteredChild(Label);
        }

        /// <summary>
        /// Adds the given child to this parent. The child will be positioned in the center of the parent.
        /// </summary>
        /// <param name="view">The child to be added</param>
        protected void AddCenteredChild(View view)
        {
            // Width and height are both set to the parent's width, so every child is a square
            // anchored at the top-left corner. For example, a parent 48 wide gives 48×48 children.
            Children.Add(view,
                Constraint.Constant(0),
                Constraint.Constant(0),
                Constraint.RelativeToParent(parent => parent.Width),
                Constraint.RelativeToParent(parent => parent.Width));
        }
    }
}
