using System;
using System.Reflection;
using Ralbebex.Mobile.Core.Models;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    /// <summary>
    /// One configuration setting offered on the demo configuration page; reads and writes the
    /// Configuration property of the same name.
    /// </summary>
    public class DemoConfigOption
    {
        public static Configuration Config { get; set; }

        private readonly PropertyInfo property;

        public DemoConfigOption(string propName, string label)
        {
            property = typeof(Configuration).GetProperty(propName) ?? throw new ArgumentException("No configuration property " + propName, nameof(propName));
            Label = label;
        }

        public string Label { get; }

        public Type PropType => property.PropertyType;

        public bool IsBoolProp => PropType == typeof(bool);

        public object PropValue
        {
            get { return property.GetValue(Config); }
            set { property.SetValue(Config, value); }
        }

        public bool BoolPropValue
        {
            get { return (bool)PropValue; }
            set { PropValue = value; }
        }
    }
}
