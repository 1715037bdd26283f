/*
 * Builds the input control for a complex-list form field: one or more lists of values, plus an
 * entry that feeds new barcodes into the field's view model. Without a physical scanner, a scan
 * button sits beside the entry. Typed or scanned text first goes through CreateFDValueViewModel,
 * which sets the field's PendingValue. It then goes through ProcessBarcode, which hands the
 * barcode to the view model on a worker thread. BuildListView renders the field's items for one
 * operation mode, and in 2020 mode GetControl may call it twice to show separate verify and add
 * lists. OnFieldFocused and OnFieldUnfocused keep the page's FocusedField, ScanAllowed and
 * CreateNewEntry pointing at this field. ValueEntry is set by BuildEntryView and read by the list
 * frames, so the entry must be built before any list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Scanning.Interfaces;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.Ui.Converters;
using Ralbebex.Mobile.Ui.Core;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Ui.Extensions;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using Ralbebex.Mobile.Ui.Services;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.UiControls.Interfaces;
using Ralbebex.Mobile.UiControls.Models;
using Unity;
using Xamarin.Forms;
using static Xamarin.Forms.VisualElement;
using Grid = Xamarin.Forms.Grid;

namespace Ralbebex.Mobile.Ui.FieldData.Views
{
	public class FieldDataComplexListControlView : FieldDataViewBase
	{
		/// <summary>
		/// Supplies the border colours and thickness for the list frames built in BuildListView.
		/// </summary>
		private readonly IStyleService styleService;
		/// <summary>
		/// Set in GetControl: true when the field does not verify a single item and the device has
		/// no physical scanner. While true, OnFieldFocused leaves entry focus alone and the scan
		/// button re-arms focus and scanning after every scan.
		/// </summary>
		private bool useContinuousScanning;

		public FieldDataComplexListControlView()
		{
			styleService = Resolver.Resolve<StyleService>();
		}

		/// <summary>
		/// Null until BuildEntryView runs. List frames bind their highlight to its IsFocused, and
		/// the remove button and OnFieldFocused move focus to it.
		/// </summary>
		public ComplexListEntry ValueEntry { get; private set; }

		protected override View GetControl(FormFieldViewModel field)
		{
			// The rest of the method relies on the field being a
			// ComplexListControlFormFieldViewModel.
			var fieldCasted = field as ComplexListControlFormFieldViewModel;

			// Built before any list so that ValueEntry already exists when BuildListView binds
			// each frame to it.
			var container = BuildEntryView(fieldCasted);
			useContinuousScanning = !field.Data.VerifySingleItem &&
				!Resolver.Resolve<IScanningService>().HasPhysicalScanner();

			// In 2020 mode a field with Verify|Add or Verify alone shows a Verify list here, and
			// Add alone shows an Add list. Outside 2020 mode the flags pass through unchanged to
			// GetItemsSource.
			bool is2020Mode = Container.Resolve<IConfiguration>().Is2020Mode;
			// 2020 MODE uses ONLY flags for calculation
			var mode = is2020Mode
				? fieldCasted.OperationMode.HasFlag(ComplexListControlFormFieldViewModel.OperationModeType.Verify)
					? ComplexListControlFormFieldViewModel.OperationModeType.Verify
					: ComplexListControlFormFieldViewModel.OperationModeType.Add
				: fieldCasted.OperationMode;

			var result = new StackLayout
			{
				Children =
				{
					BuildListView(fieldCasted, mode),
					container
				}
			};

			// With both flags in 2020 mode, an extra Add list goes between the Verify list and the
			// entry, giving the order verify list, add list, entry.
			if (is2020Mode && fieldCasted.OperationMode.HasFlag(ComplexListControlFormFieldViewModel.OperationModeType.Add) && fieldCasted.OperationMode.HasFlag(ComplexListControlFormFieldViewModel.OperationModeType.Verify))
			{
				result.Children.Insert(1, BuildListView(fieldCasted, ComplexListControlFormFieldViewModel.OperationModeType.Add));
			}

			// The prepender always goes on top, e.g. prepender, verify list, add list, entry.
			if (is2020Mode && fieldCasted.Prepender != null)
			{
				result.Children.Insert(0, BuildPrepender(fieldCasted));
			}

			// On scanner devices outside 2020 mode, a transparent layer covers the control in the
			// same grid cell while OverlayIsVisible is true. A tap on an unfocused field therefore
			// focuses it instead of reaching the controls beneath.
			if (Container.Resolve<IScanningService>().HasPhysicalScanner() && !is2020Mode)
			{
				var frame = new StackLayout
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand,
					GestureRecognizers =
					{
						new TapGestureRecognizer
						{
							Command = new Command(el => {
							// Taps on read-only fields are swallowed without focusing.
							if (field.ReadOnly)
								return;

							OnFieldFocused(field);
						})
						}
					}
				};

				var grid = new Grid
				{
					VerticalOptions = LayoutOptions.FillAndExpand,
					HorizontalOptions = LayoutOptions.FillAndExpand
				};

				grid.Children.Add(result);
				grid.Children.Add(frame);
				frame.SetBinding(IsVisibleProperty, nameof(field.OverlayIsVisible));
				frame.BindingContext = field;

				return grid;
			}

			return result;
		}

		/// <summary>
		/// One row of NormalRowHeight split into two equal columns. The left holds a menu of
		/// PrependerLabels with the chosen label bound two-way; the right holds an entry for
		/// PrependerSuffix, enabled by PrependerSuffixEnabled. Sort is off, so labels keep the
		/// order the view model gives them.
		/// </summary>
		private View BuildPrepender(ComplexListControlFormFieldViewModel field)
		{
			var entryHeight = field.NormalRowHeight;

			var grid = new Grid
			{
				HeightRequest = entryHeight,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				RowDefinitions = { new RowDefinition { Height = entryHeight } },
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
				}
			};

			var bindablePopupMenu = new BindablePopupMenu
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Sort = false,
			};

			bindablePopupMenu.SetBinding(BindablePopupMenu.ItemsSourceProperty, nameof(field.PrependerLabels));
			bindablePopupMenu.SetBinding(BindablePopupMenu.SelectedItemProperty, nameof(field.PrependerSelectedLabel),
				BindingMode.TwoWay);
			bindablePopupMenu.BindingContext = field;

			var entry = new Entry
			{
				HorizontalOptions = LayoutOptions.FillAndExpand
			};

			entry.SetBinding(Entry.TextProperty, nameof(field.PrependerSuffix));
			entry.SetBinding(IsEnabledProperty, nameof(field.PrependerSuffixEnabled));
			entry.BindingContext = field;

			grid.Children.Add(bindablePopupMenu, 0, 0);
			grid.Children.Add(entry, 1, 0);

			return grid;
		}

		private View BuildEntryView(ComplexListControlFormFieldViewModel field)
		{
			// Add entry for scanning mode
			var ent = new ComplexListEntry(Container, field)
			{
				KeyboardMode = field.AllowManual
					? KeyboardMode.Soft
					: KeyboardMode.Hard
			};

			// The entry is shown only when manual input is allowed, and it is disabled for
			// read-only fields through the inverted binding.
			ent.SetBinding(IsVisibleProperty, nameof(field.AllowManual));
			ent.SetBinding(IsEnabledProperty, nameof(field.ReadOnly), converter: new InverseBoolConverter());
			ent.BindingContext = field;
			ent.Keyboard = Keyboard.Default;

			// Subscribe events only if field non-readonly
			if (!field.ReadOnly)
			{
				((XScannableView)ParentPage).ScanningEnabled = true; // Abusing scannable view

				// Lets the view model push text and focus into this entry.
				field.SetEntryText = text => ent.Text = text;
				field.SetEntryFocus = () => ent.Focus();
				// Blank text is ignored. Otherwise a manual (non-scanned) pending value is created
				// before processing, and once processing finishes the entry is cleared,
				// PendingValue reset and the keyboard hidden.
				ent.AddToListAction = async () => {
					string barcode = ent.Text;
					if (!string.IsNullOrWhiteSpace(barcode))
					{
						await ProcessBarcode(field, CreateFDValueViewModel(field, false), barcode);
						ent.Text = string.Empty;
						field.PendingValue = null;
						ent.HideKeyboard();
					}
				};
				// The view model's completion request and the entry's own Completed event both run
				// the same add action.
				field.SendCompletedEntry = () => ent.AddToListAction();
				ent.Completed += (s, e) => ent.AddToListAction();
				// Focus changes keep the overlay and the page's focused field in step with the
				// entry.
				ent.Focused += (s, e) => OnFieldFocused(field);
				ent.Unfocused += (s, e) => OnFieldUnfocused(field);
			}

			var entryHeight = field.NormalRowHeight;
			var result = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HeightRequest = entryHeight
			};

			// Add softbutton only if device has no scanner
			if (!Container.Resolve<IScanningService>().HasPhysicalScanner())
			{
				// Add softbutton to perform scan
				var button = new ScanButton(entryHeight);
				// Enables scanning and registers this field's CreateNewEntry with the page before
				// waiting for a scanned barcode, then clears PendingValue. In continuous scanning
				// the field is focused on the page again and scanning re-enabled, so the next scan
				// lands here too.
				button.Clicked += async (s, e) => {
					ParentPage.ScanAllowed = true;
					NewEntryDecision(field, ent);
					await GetBarcode(field, CreateFDValueViewModel(field, true));
					field.PendingValue = null;
					if (useContinuousScanning) {
						ParentPage.FocusedField = field;
						ParentPage.ScanAllowed = true;
					}
				};
				// The scan button is hidden for read-only fields.
				button.SetBinding(IsVisibleProperty, nameof(field.ReadOnly), converter: new InverseBoolConverter());

				var grid = new Grid
				{
					HeightRequest = entryHeight,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					RowDefinitions = { new RowDefinition { Height = entryHeight } },
					ColumnDefinitions =
					{
						new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
					}
				};

				grid.Children.Add(ent, 0, 0);

				// Scan-only fields get a transparent button stacked over the entry in the same
				// cell. For editable fields, a tap on it moves focus to the entry.
				if (!field.AllowManual)
				{
					var entDiv = new Button
					{
						IsVisible = true,
						HeightRequest = entryHeight,
						BackgroundColor = Color.Transparent
					};

					if (!field.ReadOnly)
					{
						entDiv.Clicked += (s, e) => ent.Focus();
					}

					grid.Children.Add(entDiv, 0, 0);
				}
				result.Children.Add(grid);
				result.Children.Add(button);
			}
			else
			{
				// With a physical scanner, only the entry is shown; scans arrive through the page.
				result.Children.Add(ent);
			}

			if (field.Data.UseExplicitLayout)
			{
				// Explicit layouts pin the entry row to the bottom of its space.
				result.VerticalOptions = LayoutOptions.End;
			}
			ValueEntry = ent;

			return result;
		}

		// empty view cell
		private ViewCell GetZeroSizeCell()
		{
			var emptyView = new ListView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = 0,
				IsVisible = false,
				MinimumHeightRequest = 0,
				WidthRequest = 0,
				MinimumWidthRequest = 0
			};
			var viewCell = new ViewCell { View = emptyView, Height = 0 };
			return viewCell;
		}

		// a full  view cell
		private ViewCell GetListViewItemTemplate(ComplexListControlFormFieldViewModel field, ComplexListControlFormFieldViewModel.OperationModeType mode)
		{
			var cell = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Horizontal
			};

			var valueLabel = new Label
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalTextAlignment = TextAlignment.Center,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness(5),
				FontSize = MediumFontSize,
			};

			// The row's Value string is parsed as a ValidateOnItem, and only its Barcode part is
			// displayed.
			valueLabel.SetBinding(Label.TextProperty, nameof(FieldDataValueViewModel.Value),
				converter: new ValidateOnItemToBarcodeConverter());

			cell.Children.Add(valueLabel);

			// Add tap listener only if scanner is present
			if (Container.Resolve<IScanningService>().HasPhysicalScanner() && !field.ReadOnly)
			{
				cell.GestureRecognizers.Add(new TapGestureRecognizer
				{
					Command = new Command(async () => {
						// Workaround to select item before clearing entry
						await Task.Delay(50);
						OnFieldFocused(field);
					})
				});
			}

			bool is2020Mode = Config.Is2020Mode;
			// The remove button appears when nothing is validated against a list and the field
			// data is editable, or always in a 2020-mode Add list.
			if (((!field.ValidateOnList.Any()) && (!field.ReadOnlyFieldData)) || (is2020Mode && mode == ComplexListControlFormFieldViewModel.OperationModeType.Add))
			{
				var removeButton = new Button
				{
					ImageSource = "FD_Remove.png",
					HorizontalOptions = LayoutOptions.End,
					BackgroundColor = Color.Transparent,
					BorderColor = Color.Transparent,
					WidthRequest = field.RemoveButtonWidth
				};
				removeButton.Clicked += (s, e) => {
					// The row's value comes from the button's inherited binding context; anything
					// else is ignored.
					if (!(s is Button button) || !(button.BindingContext is FieldDataValueViewModel value))
					{
						return;
					}

					// Removal counts down before deleting: a value with Pcs 3 becomes 2, while a
					// value with Pcs 1 is removed by its DatabaseId.
					if (FormFieldViewModel.ValidateOnItem.ToValidateOnItem(value.Value, false).Pcs > 1)
					{
						field.UpdateValueAmount(value, -1);
					}
					else
					{
						field.RemoveFDValue(value.DatabaseId);
					}

					// Outside 2020 mode, focus returns to the entry so scanning can continue right
					// away.
					if (!Config.Is2020Mode)
					{
						ParentPage.FocusedField = field;
						ValueEntry.Focus();
					}
				};

				cell.Children.Add(removeButton);
			}

			// A quantity column is added when duplicates are counted, in either the 2020 rules or
			// the delivery rules below.
			if (
				FoodDuplicates(field, mode) ||
				DeliveryDuplicates(field)
			)
			{
				var qtyLabel = new Label
				{
					HorizontalOptions = LayoutOptions.End,
					VerticalTextAlignment = TextAlignment.Center,
					VerticalOptions = LayoutOptions.FillAndExpand,
					Margin = new Thickness(5),
					FontSize = MediumFontSize,
					MaxLines = 1,
					MinimumWidthRequest = 40
				};

				qtyLabel.SetBinding(Label.TextProperty, nameof(FieldDataValueViewModel.Value),
					converter: new ValidateOnItemToQuantityConverter());

				cell.Children.Add(qtyLabel);
			}

			// 2020 Mode changz the BG color of the CELL, not of the individual controls.
			if (is2020Mode &&
				 mode == ComplexListControlFormFieldViewModel.OperationModeType.Verify)
			{
				// The whole cell's background follows the row's IsSelected: CellHighlightColor
				// when selected, CellBackgroundColor otherwise.
				cell.SetBinding(BackgroundColorProperty, nameof(FieldDataValueViewModel.IsSelected),
					converter: new FDValueSelectedToBkgColor());
			}

			return new ViewCell
			{
				View = cell
			};
		}

		/// <summary>
		/// True in delivery mode when duplicate scans are supported and the field has no ValidateOn
		/// value.
		/// </summary>
		private bool DeliveryDuplicates(
			FormFieldViewModel field)
		{
			return Config.IsDeliveryMode && field.Data.SupportDuplicateScan && string.IsNullOrEmpty(field.ValidateOn);
		}

		/// <summary>
		/// True only in 2020 mode, for a Verify list, or for an Add list whose field allows
		/// duplicates.
		/// </summary>
		private bool FoodDuplicates(FormFieldViewModel field, ComplexListControlFormFieldViewModel.OperationModeType mode)
		{
			return Config.Is2020Mode && (mode == ComplexListControlFormFieldViewModel.OperationModeType.Verify ||
																	 (field.Data.AllowDuplicates && mode == ComplexListControlFormFieldViewModel.OperationModeType.Add));
		}

		/// <summary>
		/// Without an explicit mode, the items for both Verify and Add are requested.
		/// </summary>
		private View BuildListView(ComplexListControlFormFieldViewModel field,
			ComplexListControlFormFieldViewModel.OperationModeType mode = ComplexListControlFormFieldViewModel.OperationModeType.Verify | ComplexListControlFormFieldViewModel.OperationModeType.Add)
		{
			var list = new FieldDataListView
			{
				ItemsSource = field.GetItemsSource(mode),
				ItemTemplate = new DataTemplate(() => GetListViewItemTemplate(field, mode))
			};

			// On the platform this action runs for, the items become the only group of a grouped
			// list with uneven rows and a zero-height header. Rows look the same as in the
			// ungrouped case.
			ExtDevice.OnPlatform(null, () => {
				list.ItemsSource =
					new ObservableCollection<ObservableCollection<FieldDataValueViewModel>>();
				list.IsGroupingEnabled = true;

				var groupedItemsSource =
					new ObservableCollection<ObservableCollection<FieldDataValueViewModel>>();
				groupedItemsSource.Add(field.GetItemsSource(mode));

				list.ItemsSource = groupedItemsSource;
				list.HasUnevenRows = true;
				list.GroupHeaderTemplate = new DataTemplate(() => GetZeroSizeCell());
			});

			// These event are still needed otherwise ListView will not be focused
			list.Focused += (s, e) => OnFieldFocused(field);
			// Listen for 2020 mode changes
			if (Container.Resolve<IConfiguration>().Is2020Mode && mode == ComplexListControlFormFieldViewModel.OperationModeType.Verify)
			{
				// In a 2020-mode Verify list, each change of SelectedItem scrolls the list to that
				// item. A grouped list finds the row index inside its single group and scrolls on
				// the main thread. An ungrouped list scrolls to the item itself.
				field.PropertyChanged += (s, e) => {
					if (e.PropertyName == nameof(field.SelectedItem))
					{
						var selItem = (s as ComplexListControlFormFieldViewModel)?.SelectedItem;
						if (selItem != null)
						{
							if (list.IsGroupingEnabled == true)
							{
								Device.BeginInvokeOnMainThread( () => {
									int index =
										((list.ItemsSource as ObservableCollection<ObservableCollection<FieldDataValueViewModel>>)
											).First().IndexOf(selItem);
									list.ScrollToRow(index);
								});
							}
							else
							{
								list.ScrollToOnUISync(selItem, ScrollToPosition.Start, false);
							}
						}
					}
				};
			}

			View vw = list;

			// In 2020 mode the list gets a header with a localized total caption and the count
			// text for its own mode, e.g. VerifyListCountText for the Verify list.
			if (Container.Resolve<IConfiguration>().Is2020Mode)
			{
				var totalLabel = new Label
				{
					HorizontalOptions = LayoutOptions.End,
					VerticalTextAlignment = TextAlignment.Center,
					VerticalOptions = LayoutOptions.FillAndExpand,
					Margin = new Thickness(5),
					FontSize = MediumFontSize,
					FontAttributes = FontAttributes.Bold
				};

				var countBindingName = (mode == ComplexListControlFormFieldViewModel.OperationModeType.Verify)
					? nameof(field.VerifyListCountText)
					: nameof(field.AddListCountText);
				totalLabel.SetBinding(Label.TextProperty, countBindingName);
				totalLabel.BindingContext = field;

				var innerHeader = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Children =
					{
						new Label
						{
							HorizontalOptions = LayoutOptions.StartAndExpand,
							VerticalTextAlignment = TextAlignment.Center,
							VerticalOptions = LayoutOptions.FillAndExpand,
							Margin = new Thickness(5),
							FontSize = MediumFontSize,
							FontAttributes = FontAttributes.Bold,
							Text = Localization.GetString("FD_Total")
						},
						totalLabel,
					}
				};
				var layout = new StackLayout
				{
					Orientation = StackOrientation.Vertical,
					Children = {
					 innerHeader,
					 list
				 }
				};

				vw = layout;
			}

			// The frame's binding context is ValueEntry, so its border switches to the highlight
			// colour while the entry has focus.
			var frame = new CustomFrame
			{
				Padding = field.FramePadding,
				Content = vw,
				HighlightBorderColor = styleService.GetColor("FD_FocusedFieldStrokeColor", "Black"),
				DefaultBorderColor = styleService.GetColor("FD_UnfocusedFieldStrokeColor", "Black"),
				BorderThickness = styleService.GetSize("FD_FocusedFieldBorderThickness", 1),
				BindingContext = ValueEntry
			};

			frame.SetBinding(CustomFrame.HighlightedProperty, nameof(ComplexListEntry.IsFocused));

			return frame;
		}


		// Called when field is selected through a control
		private void OnFieldFocused(FormFieldViewModel field)
		{
			field.OverlayIsVisible = false;
			if (ParentPage == null)
			{
				return;
			}

			if (!useContinuousScanning)
			{
				ValueEntry.Focus();
			}

			if (Config.Is2020Mode == false)
			{
				ParentPage.FocusedField = field;
				NewEntryDecision(field, ValueEntry);
			}

			ParentPage.ScanAllowed = true;
		}

		private void OnFieldUnfocused(FormFieldViewModel field)
		{
			// Showing the overlay again means the next tap has to refocus the field before it
			// reaches its controls.
			field.OverlayIsVisible = true;
			if (ParentPage != null)
			{
				ParentPage.FocusedField = null;
			}
		}

		public override void CreateNewEntry(FormFieldViewModel field)
		{
			// ProcessBarcode resumes off the UI thread, so the entry text is cleared, the focus
			// call made and PendingValue cleared through BeginInvokeOnMainThread after
			// processing, whether it succeeded or failed.
			ProcessBarcode(field, CreateFDValueViewModel(field, true), ValueEntry.Text).ContinueWith(t => Device.BeginInvokeOnMainThread(() => {
				// Clear field
				ValueEntry.Text = string.Empty;

				OnFieldFocused(field);
				(field as ComplexListControlFormFieldViewModel).PendingValue = null;
			}));
		}

		/// <summary>
		/// Creates a data value under the field's DatabaseId and OwnerId with "-" as its initial
		/// value, flagged by whether it came from a scan. It wraps the value in a resolved view
		/// model and stores that as the field's PendingValue before returning it.
		/// </summary>
		private FieldDataValueViewModel CreateFDValueViewModel(FormFieldViewModel field, bool scanEntry)
		{
			// Get new Instance of IFieldDataValue
			var fd = Container.Resolve<IFieldDataValue>().GetInstance(parentId: field.DatabaseId, value: "-", ownerId: field.OwnerId);
			fd.Scanned = scanEntry;

			var fdvm = Container.Resolve<FieldDataValueViewModel>();
			fdvm.Parent = field;
			fdvm.Data = fd;
			fdvm.OwnerId = field.OwnerId;
			(field as ComplexListControlFormFieldViewModel).PendingValue = fdvm;
			return fdvm;
		}

		private void NewEntryDecision(FormFieldViewModel field, Entry entry)
		{
			// The page calls this callback to turn its next input into a new value for this field.
			ParentPage.CreateNewEntry = () => CreateNewEntry(field);
		}

		protected override async Task<bool> ProcessBarcode(FormFieldViewModel field, FieldDataValueViewModel value, string barcode)
		{
			// Blank barcodes return false without reaching the view model; others are processed by
			// the view model on the thread pool. ConfigureAwait(false) means this method completes
			// off the UI thread.
			bool processed = await (string.IsNullOrWhiteSpace(barcode)
				? Task.FromResult(false)
				: Task.Run(() => ((ComplexListControlFormFieldViewModel)field).ProcessBarcode(value, barcode)))
			.ConfigureAwait(false);

			return processed;
		}

		/// <summary>
		/// Shows only the Barcode part of a stored ValidateOnItem string; non-string values show as
		/// empty text.
		/// </summary>
		class ValidateOnItemToBarcodeConverter : IValueConverter
		{
			public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				if (!(value is string v))
				{
					return "";
				}

				var validateOnItem = FormFieldViewModel.ValidateOnItem.ToValidateOnItem(v, false);
				return validateOnItem.Barcode;
			}

			public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// A true value picks the CellHighlightColor resource, and anything else picks
		/// CellBackgroundColor.
		/// </summary>
		class FDValueSelectedToBkgColor : IValueConverter
		{
			public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				return Application.Current.GetResourceColor(value.Equals(true) ? "CellHighlightColor" : "CellBackgroundColor");
			}

			public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Shows the Pcs count of a stored ValidateOnItem string, e.g. "3"; non-string values show
		/// as empty text.
		/// </summary>
		class ValidateOnItemToQuantityConverter : IValueConverter
		{
			public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				if (!(value is string v))
				{
					return "";
				}

				var validateOnItem = FormFieldViewModel.ValidateOnItem.ToValidateOnItem(v, false);
				return validateOnItem.Pcs.ToString();
			}

			public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				throw new NotSupportedException();
			}
		}

		// Overridden to provide configuration for complex list.
		protected override View GetControlHeader(FormFieldViewModel field, bool readOnly = false)
		{
			var ret = base.GetControlHeader(field, readOnly);


			// Don't show counting info if readonly
			if (!Resolver.Resolve<IConfiguration>().Is2020Mode && !field.ReadOnly)
			{
				// Add count label for field
				var countLb = new Label
				{
					FontSize = MediumFontSize,
					TextColor = Formatter.GetColor("Default_TextColor"),
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center,
					Margin = new Thickness(0, 0, 10, 0)
				};

				countLb.SetBinding(Label.TextProperty, nameof(ComplexListControlFormFieldViewModel.CountInfoText));
				(ret as StackLayout)?.Children.Add(countLb);
			}

			return ret;
		}
	}
}
