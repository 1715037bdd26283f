using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using PhoneNumbers;
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;
namespace GARVEVEX.Foundation.Ui.Controls.CSharpControls
{
    /// <summary>
    /// An entry field (xF entry) that formats numbers correctly and allows consumers to store unformatted and formatted
    /// numbers in attachable properties (for example, phone numbers to dial are raw numbers with no special characters '+', '-', '(', ')', etc; 
    /// a view that shows a user phone number might show the same number formated for easy reading).
    /// </summary>
    public class PhoneNumberEntry : Entry
    {
        /// <summary>
        /// This is an ISO 3166-1 alpha-2 country code like 'CA' for Canada or 'US' for United States.
        /// </summary>
        public string CountryCode
        {
            get { return (string)GetValue(CountryCodeProperty); }
            set { SetValue(CountryCodeProperty, value); }
        }
        public static readonly BindableProperty CountryCodeProperty = BindablePropertyUtil
                .Create<string>
                (
                    nameof(CountryCode),
                    typeof(PhoneNumberEntry),
                    mode: BindingMode.TwoWay,
                    propertyChanged: OnCountryPropertyChanged
                );

        /// <summary>
        /// Phone number without any formatting, that can be dialled directly.
        /// </summary>
        public string PhoneNumber
        {
            get { return (string)GetValue(PhoneNumberProperty); }
            set { SetValue(PhoneNumberProperty, value); }
        }
        public static readonly BindableProperty PhoneNumberProperty = BindablePropertyUtil
                .Create<string>
                (
                    nameof(PhoneNumber),
                    typeof(PhoneNumberEntry),
                    mode: BindingMode.OneWayToSource
                );

        /// <summary>
        /// Formatted phone number, in international format.
        /// </summary>
        public string FormattedPhoneNumber
        {
            get { return (string)GetValue(FormattedPhoneNumberProperty); }
            set { SetValue(FormattedPhoneNumberProperty, value); }
        }
        public static readonly BindableProperty FormattedPhoneNumberProperty = BindablePropertyUtil
                .Create<string>
                (
                    nameof(FormattedPhoneNumber),
                    typeof(PhoneNumberEntry),
                    mode: BindingMode.OneWayToSource
                );

        /// <summary>
        /// Matches every character that is not a decimal digit, so replacing with empty leaves only
        /// the digits; a leading '+' is stripped too.
        /// </summary>
        protected static Regex ClearFormatting = new Regex("[^\\d]");

        private readonly PhoneNumberUtil PnumUtil;

        private AsYouTypeFormatter TypeFormatter;

        /// <summary>
        /// Create PhoneNumberEntry.
        /// </summary>
        public PhoneNumberEntry() : base()
        {
            PnumUtil = PhoneNumberUtil.GetInstance();
            // The formatter is tied to the region it was created with; it is rebuilt on every
            // format, so this instance only matters until the first text change.
            TypeFormatter = PnumUtil.GetAsYouTypeFormatter(CountryCode);

            TextChanged += OnTextChanged;
        }

        /// <summary>
        /// Clearing the text to digits raises TextChanged, which reformats the number against the
        /// new country and recomputes both backing numbers.
        /// </summary>
        public static void OnCountryPropertyChanged(BindableObject bindable, object value, object newValue)
        {
            PhoneNumberEntry entry = (PhoneNumberEntry)bindable;
            // Writing the same value back to the property does not raise a second change, so this
            // does not recurse.
            entry.CountryCode = (newValue as string);

            entry.Text = ClearFormatting.Replace(entry.Text ?? string.Empty, string.Empty); 
        }

        /// <summary>
        /// The country parameter is not read; the formatter is built from CountryCode.
        /// </summary>
        protected string GetFormattedText(string text, string country)
        {
            string phNum = string.Empty;
            text = ClearFormatting.Replace(text ?? string.Empty, string.Empty);
            // A fresh formatter is required because AsYouTypeFormatter keeps every digit fed to
            // it; reusing it would append the new text onto the old.
            TypeFormatter = PnumUtil.GetAsYouTypeFormatter(CountryCode);

            //  try to use formatter to return formatted phone number
            if (!string.IsNullOrEmpty(text))
            {
                // Only the output after the last digit is kept, since each InputDigit call returns
                // the whole number formatted so far. Empty input returns an empty string.
                foreach (var chr in text)
                {
                    phNum = TypeFormatter.InputDigit(chr);
                }
            }
            return phNum;
        }

        /// <summary>
        /// Setting Text here raises TextChanged again; the second pass formats already formatted
        /// text to the same result, so assignments stop once the text is stable.
        /// </summary>
        protected void OnTextChanged(object sender, TextChangedEventArgs args)
        {
            // default color
            TextColor = Color.Red;

            // format the number
            Text = GetFormattedText(Text, CountryCode);

            // reset the backing phone number(s)
            PhoneNumber = FormattedPhoneNumber = string.Empty;

            // try to assign appropriate if not invalid -- this sets it to empty as appropriate also
            if (!string.IsNullOrEmpty(Text) && PhoneNumberUtil.IsViablePhoneNumber(Text))
            {
                // Both backing numbers were cleared above, so any early return leaves them empty
                // and the text red.
                PhoneNumbers.PhoneNumber pNum = null;

                try
                {
                    pNum = PnumUtil.Parse(Text, CountryCode);
                }
                catch (NumberParseException npex)
                {
                    Resolver.Resolve<ILoggerService>()?.Warning(npex, $"Exception parsing phone number '{Text}'.");
                    return;
                }

                // Only a number valid for the selected region counts; a number that parses but
                // belongs to another region stays red with empty backing values.
                if (PnumUtil.IsValidNumberForRegion(pNum, CountryCode))
                {
                    TextColor = Color.Default;
                    // E164 gives the dialable form, a '+' and digits only, while INTERNATIONAL
                    // adds spacing for display.
                    PhoneNumber = PnumUtil.Format(pNum, PhoneNumberFormat.E164);
                    FormattedPhoneNumber = PnumUtil.Format(pNum, PhoneNumberFormat.INTERNATIONAL);
                    return;
                }
                Resolver.Resolve<ILoggerService>()?.Warning($"'{Text}' is not valid phone number - IsValidNumberForRegion returned false");
            }
        }
    }
}
