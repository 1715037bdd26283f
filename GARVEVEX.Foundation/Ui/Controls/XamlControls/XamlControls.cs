using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using Xamarin.Forms;

namespace GARVEVEX.Foundation.Ui.Controls.XamlControls
{
    /// <summary>The view model's ErrorMessage, shown while HasErrors.</summary>
    public class XErrorLabel : Label
    {
        public XErrorLabel()
        {
            TextColor = Color.Red;
            this.SetBinding(TextProperty, "ErrorMessage");
            this.SetBinding(IsVisibleProperty, "HasErrors");
        }
    }

    /// <summary>The view model's info messages (Infos), one a line, shown while IsInfoVisible.</summary>
    public class XInfoLabel : Label
    {
        public XInfoLabel()
        {
            this.SetBinding(TextProperty, "Infos", converter: new InfosConverter());
            this.SetBinding(IsVisibleProperty, "IsInfoVisible");
        }

        private class InfosConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
                value is IDictionary<string, string> infos ? string.Join("\n", infos.Values.Where(v => !string.IsNullOrEmpty(v))) : null;

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
        }
    }

    public class XOnOffSwitchControl : OnOffSwitchControl
    {
    }
}
