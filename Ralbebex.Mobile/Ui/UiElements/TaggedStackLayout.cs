/*
 * A StackLayout with a bindable object Tag. The tier layouts bind it to TierId so that tap
 * handlers can read the tier id from the sender.
 */
using Xamarin.Forms;
using GARVEVEX.Foundation.Ui.Controls.Utilities;

namespace Ralbebex.Mobile.Ui.UiElements
{
    public class TaggedStackLayout : StackLayout
    {
        public static readonly BindableProperty TagProperty = BindablePropertyUtil.Create<object>("Tag", typeof(TaggedStackLayout));
        public object Tag
        {
            get { return GetValue(TagProperty); }
            set { SetValue(TagProperty, value); }
        }
    }
}
