using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Xamarin.Forms;

namespace GARVEVEX.Foundation.Ui.Controls.CSharpControls
{
    /// <summary>
    /// An entry that drops the characters RegexFilter matches (all but digits with IntegerOnly,
    /// all but digits and decimal separators with DecimalOnly) and keeps at most MaxLength of them.
    /// </summary>
    public class FilteredEntry : Entry
    {
        private static readonly Regex NotDigit = new Regex("[^0-9]");
        private static readonly Regex NotDecimal = new Regex("[^0-9.,]");

        public bool IntegerOnly { get; set; }
        public bool DecimalOnly { get; set; }
        public Regex RegexFilter { get; set; }

        public FilteredEntry()
        {
            TextChanged += (s, e) =>
            {
                var text = e.NewTextValue ?? string.Empty;
                if (RegexFilter != null)
                    text = RegexFilter.Replace(text, string.Empty);
                if (IntegerOnly)
                    text = NotDigit.Replace(text, string.Empty);
                if (DecimalOnly)
                    text = NotDecimal.Replace(text, string.Empty);
                if (text.Length > MaxLength)
                    text = text.Substring(0, MaxLength);
                if (text != (e.NewTextValue ?? string.Empty))
                    Text = text;
            };
        }
    }

    /// <summary>An entry whose keyboard shows a Done key; Completed tells of it.</summary>
    public class DoneEntry : Entry
    {
        public DoneEntry()
        {
            ReturnType = ReturnType.Done;
        }
    }

    /// <summary>A picker of whole numbers; AddPlusSign writes the positive ones as "+n".</summary>
    public class NumberPicker : Picker
    {
        private readonly List<int> values = new List<int>();

        public bool AddPlusSign { get; set; }

        public void Add(IEnumerable<int> numbers)
        {
            foreach (var number in numbers)
            {
                values.Add(number);
                Items.Add(AddPlusSign && number > 0 ? "+" + number : number.ToString());
            }
        }

        public int SelectedValue => SelectedIndex >= 0 && SelectedIndex < values.Count ? values[SelectedIndex] : 0;
    }

    /// <summary>A date picker that can hold no date: NullableDate null shows it blank when NullAllowed.</summary>
    public class NullableDatePicker : DatePicker
    {
        public static readonly BindableProperty NullableDateProperty = BindablePropertyUtil.Create<DateTime?>(
            nameof(NullableDate), typeof(NullableDatePicker), BindingMode.TwoWay, propertyChanged: (b, o, n) => ((NullableDatePicker)b).UpdateDate());

        public static readonly BindableProperty NullAllowedProperty = BindablePropertyUtil.Create<bool>(
            nameof(NullAllowed), typeof(NullableDatePicker), propertyChanged: (b, o, n) => ((NullableDatePicker)b).UpdateDate());

        private string format;

        public NullableDatePicker()
        {
            DateSelected += (s, e) => NullableDate = e.NewDate;
        }

        public DateTime? NullableDate
        {
            get => (DateTime?)GetValue(NullableDateProperty);
            set => SetValue(NullableDateProperty, value);
        }

        public bool NullAllowed
        {
            get => (bool)GetValue(NullAllowedProperty);
            set => SetValue(NullAllowedProperty, value);
        }

        private void UpdateDate()
        {
            if (NullableDate.HasValue)
            {
                Date = NullableDate.Value;
                if (format != null)
                {
                    Format = format;
                    format = null;
                }
            }
            else if (NullAllowed && format == null)
            {
                format = Format;
                Format = " ";
            }
        }
    }

    /// <summary>A switch with the texts of its two states.</summary>
    public class OnOffSwitchControl : Switch
    {
        public static readonly BindableProperty TextOnProperty = BindablePropertyUtil.Create<string>(nameof(TextOn), typeof(OnOffSwitchControl));
        public static readonly BindableProperty TextOffProperty = BindablePropertyUtil.Create<string>(nameof(TextOff), typeof(OnOffSwitchControl));

        public string TextOn
        {
            get => (string)GetValue(TextOnProperty);
            set => SetValue(TextOnProperty, value);
        }

        public string TextOff
        {
            get => (string)GetValue(TextOffProperty);
            set => SetValue(TextOffProperty, value);
        }
    }
}
