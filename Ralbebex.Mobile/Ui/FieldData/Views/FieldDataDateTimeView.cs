/*
 * Builds the date and time input for a form field. GetControl picks a layout. In 2020 mode with MF
 * forms, a date field gets a nullable date picker beside a clear button in a two-column grid, and
 * any other field gets only a time picker. Otherwise a date picker and a time picker are stacked.
 * The pickers bind to DateValue or TimeValue and are disabled while Parent.ReadOnly is true. The
 * datePicker, container and field members are set while the control is built, and the clear
 * command uses them later to rebuild the date picker in place.
 */
using System;
using System.Globalization;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Ralbebex.Mobile.Ui.Converters;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using Ralbebex.Mobile.Ui.Helpers;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.FieldData.Views
{
	public class FieldDataDateTimeView : FieldDataViewBase
	{
		/// <summary>
		/// Holds the most recently created date picker; the clear command finds its position by
		/// this reference.
		/// </summary>
		private NullableDatePicker datePicker;
		private Grid container;
		private FormFieldViewModel field;

		protected override View GetControl(FormFieldViewModel field)
		{
			// Kept so InitDatePickerValue and the clear command can reach the field after
			// GetControl returns.
			this.field = field;

			var dateTimeWrapper = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Padding = 0
			};

			if (Config.Is2020Mode && Resolver.Resolve<FieldDataUtil>().HasMfForms)
			{
				if (field.Data.IsDateControl)
				{
					container = new Grid
					{
						Padding = 0,
						Margin = 0,
						ColumnDefinitions =
						{
							new ColumnDefinition {Width = new GridLength(0.78, GridUnitType.Star)},
							new ColumnDefinition {Width = new GridLength(0.22, GridUnitType.Star)}
						},
						ColumnSpacing = 7,
						RowSpacing = 0
					};
					// The picker sits in column 0 (78% of the width) and the clear button in
					// column 1; IsBlank decides whether the picker starts empty.
					container.Children.Add(CreateNullableDatePicker(field.Data.IsBlank), 0, 0);
					container.Children.Add(CreateClearDateButton(), 1, 0);
					dateTimeWrapper.Children.Add(container);
				}
				else
				{
					dateTimeWrapper.Children.Add(CreateTimePicker());
				}
			}
			else
			{
				dateTimeWrapper.Children.Add(CreateDatePicker());
				dateTimeWrapper.Children.Add(CreateTimePicker());
			}

			return dateTimeWrapper;
		}

		private Xamarin.Forms.ImageButton CreateClearDateButton()
		{
			// create Clear button
			var button = new Xamarin.Forms.ImageButton
			{
				IsEnabled = true,
				Padding = 0,
				Margin = 0,
				Source = ImageUtil.GetImageSource("FD_Remove.png")
			};
			button.Command = new Command(ClearBTNClickedCommand);
			return button;
		}

		private TimePicker CreateTimePicker()
		{
			var timePicker = new TimePicker
			{
				Format = CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern,
			};
			timePicker.SetBinding(TimePicker.TimeProperty, "TimeValue");
			// The inverse converter enables the picker only while the parent is not read-only.
			timePicker.SetBinding(VisualElement.IsEnabledProperty, "Parent.ReadOnly", converter: new InverseBoolConverter());
			timePicker.SetDynamicResource(VisualElement.BackgroundColorProperty, "EntryBackgroundColor");
			timePicker.SetDynamicResource(TimePicker.TextColorProperty, "TextColor");

			return timePicker;
		}

		private NullableDatePicker CreateNullableDatePicker(bool setBlank = false)
		{
			datePicker = new NullableDatePicker
			{
				// prevent Xamarin error for default year (1753 and before)
				MinimumDate = DateTimeUtil.wGlnMinDateTime
			};

			datePicker.SetBinding(NullableDatePicker.NullableDateProperty, "DateValue");

			// Date and NullableDate both bind to DateValue, but Date goes through
			// NullDateConverter, which receives setBlank as its parameter.
			datePicker.SetBinding(DatePicker.DateProperty, new Binding
			{
				Path = "DateValue",
				Mode = BindingMode.TwoWay,
				Converter = new NullDateConverter(),
				ConverterParameter = setBlank
			});

			// Null dates are allowed only when the field data is marked blank.
			datePicker.SetBinding(NullableDatePicker.NullAllowedProperty, "Parent.Data.IsBlank");

			datePicker.SetBinding(VisualElement.IsEnabledProperty, "Parent.ReadOnly", converter: new InverseBoolConverter());

            // A blank field gets today's date only on its first focus, after which the handler
            // removes itself; a non-blank field gets today's date at once.
            if (setBlank)
            {
                datePicker.Focused += SetDateOnFirstShowing;
            }
            else
            {
                InitDatePickerValue();
            }

			return datePicker;

		}

		private DatePicker CreateDatePicker()
		{
			datePicker = new NullableDatePicker
			{
				// prevent Xamarin error for default year (1753 and before)
				MinimumDate = DateTimeUtil.wGlnMinDateTime
			};

			datePicker.SetBinding(DatePicker.DateProperty, new Binding("DateValue", BindingMode.TwoWay));
			datePicker.SetBinding(VisualElement.IsEnabledProperty, "Parent.ReadOnly", converter: new InverseBoolConverter());
			datePicker.SetDynamicResource(VisualElement.BackgroundColorProperty, "EntryBackgroundColor");
			datePicker.SetDynamicResource(DatePicker.TextColorProperty, "TextColor");

			datePicker.Format = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

			InitDatePickerValue();
			return datePicker;
		}

		private void InitDatePickerValue()
		{
			datePicker.Format = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
			// Both Date and NullableDate are set to the current time, then the field raises a
			// change notification for DateValue.
			datePicker.Date = DateTime.Now;
			datePicker.NullableDate = DateTime.Now;

            field.OnPropertyChanged("DateValue");
        }

        private void SetDateOnFirstShowing(object sender, FocusEventArgs focusEvent)
		{
			if (sender is NullableDatePicker picker)
			{
                InitDatePickerValue();
                picker.Focused -= SetDateOnFirstShowing;
            }
		}

		private void ClearBTNClickedCommand()
		{
            // The first stored value is cleared and the current value set to null before the
            // picker is rebuilt.
            field.Values[0].Clear();
            field.CurrentValue = null;
			// The new picker goes in at the old picker's index, so it keeps column 0. This assumes
			// datePicker is a child of container, which holds only in the date-control layout.
			var index = container.Children.IndexOf(datePicker);
			container.Children.RemoveAt(index);
			container.Children.Insert(index, CreateNullableDatePicker(field.Data.IsBlank));
		}

		#region Nested type: NullDateConverter
		private class NullDateConverter : IValueConverter
		{
			public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
			{
				// Any string that parses as a date passes through unchanged. Null, non-string or
				// unparsable input becomes "" when the parameter is true. Otherwise it becomes
				// today's date in the invariant short pattern, e.g. "03/15/2024".
				if (DateTime.TryParse(value as string, out var dt))
				{
					return value;
				}

				var isBlank = parameter is bool blank && blank;

				return isBlank ? "" : DateTime.Now.ToString(CultureInfo.InvariantCulture.DateTimeFormat.ShortDatePattern);
			}

			public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
			{
				// Values go back to the source unchanged.
				return value;
			}
		}
		#endregion
	}
}
