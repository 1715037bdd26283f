/*
 * A page that builds a data-entry form from a FieldDataFormViewModel and routes barcode scans into
 * its fields. Both public builders go through BuildFormPage, which stores the form in
 * formViewModel and runs a builder delegate to produce the page content. Fields are either stacked
 * in a list or placed on a RelativeLayout by scaling their stored positions from a 230 by 230
 * grid. Scans reach HandleBarcode and go to FocusedField, or to the next empty entry in
 * ScanEntryList when nothing is focused. One of the two builders must run before the page appears,
 * since OnAppearing does nothing while formViewModel is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Unity;
using Unity.Resolution;
using GARVEVEX.Foundation.Scanning.Models;
using Ralbebex.Mobile.Ui.UiElements;
using GARVEVEX.Foundation.Ui.Controls.Interfaces;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Ui.Core.Views;
using Ralbebex.Mobile.Ui.FieldData.Constants;
using Ralbebex.Mobile.Ui.FieldData.Services;
using Ralbebex.Mobile.Ui.FieldData.Utils;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.Ui.Views.Xaml;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.UiControls.XamlControls;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using Ralbebex.Mobile.Persistence.FieldData.Entities;
using Ralbebex.Mobile.Persistence.FieldData.Utils;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using static Ralbebex.Mobile.Core.Extensions.Extensions;


namespace Ralbebex.Mobile.Ui.FieldData.Views
{
	public class FieldDataFormView : MlxViewBase, ICustomDataPage
	{
		/// <summary>
		/// Set only by BuildFormPage; while it is null OnAppearing returns early, and the submit
		/// command and FdCleanup read it.
		/// </summary>
		private FieldDataFormViewModel formViewModel;

		/// <summary>
		/// Field Xpos and Width are stored in units of this grid, and Ypos and Height in units of
		/// the height constant; ToXPixels and ToYPixels scale them to the container's real size.
		/// </summary>
		const double WindowsMobileScreenWidth = 230.0;
		const double WindowsMobileScreenHeight = 230.0;

		/// <summary>
		/// Lets BuildFormPage defer building the content until after formViewModel is assigned and
		/// the busy indicator is shown.
		/// </summary>
		private delegate View BuildView();

		protected override bool SetBindingContextManually
		{
			get { return true; }
		}

		/// <summary>
		/// Holds the empty scannable entries of an explicit layout, keyed by
		/// SetScanEntryByPosition, so a scan with no focused field can fill the next one.
		/// </summary>
		ScanEntryList ScanEntryList { get; } = new ScanEntryList();
		public Action OnBackCallback { get; set; }
		/// <summary>
		/// Updated by the Focused handlers wired in PlaceMobileFormFields; HandleBarcode and
		/// CheckFieldDataScannableFields write scanned data into whatever it holds.
		/// </summary>
		public FormFieldViewModel FocusedField { set; get; }

		/// <summary>
		/// Within this class it is set to true only when PlaceMobileFormFields places a scannable
		/// field; while false, HandleBarcode beeps and drops every scan.
		/// </summary>
		public bool ScanAllowed { set; get; }
        /// <summary>
        /// Invoked after scanned data is written into a field; when null, the null-conditional
        /// calls do nothing.
        /// </summary>
        public Action CreateNewEntry { get; set; } = null;

		public FieldDataFormView(FieldDataBaseViewModel viewModel) : base(viewModel)
		{
			// The page is marked scannable, but scanning starts off; PlaceMobileFormFields turns
			// it on once it places a scannable field.
			IsScannablePage = true;
			ScanningEnabled = false;
			RemoveBackButtonForiOS();
		}

        /// <summary>
        /// ReadOnly is set before building so that OnNavigationBack later passes the same read-only
        /// state to the back handler; returns this so the caller can push the page directly.
        /// </summary>
        public FieldDataFormView GetFieldDataFormPage(FieldDataFormViewModel form, Action onSubmit, Action onBack = null, string ownerInfo = null, bool readOnly = false, bool singleFormOnly = false)
		{
            ReadOnly = readOnly;
            BuildFormPage(form, onBack, () =>
			{
                return GetFieldDataForm(form, onSubmit, ownerInfo, readOnly, singleFormOnly);
			});

			return this;
        }

        private void BuildFormPage(FieldDataFormViewModel form, Action onBack, BuildView buildView)
		{
			// The build runs synchronously between SetBusy(true) and SetBusy(false), so the
			// indicator covers only the content construction.
			form.SetBusy(true, Localization.GetString("FD_Loading"));

			Title = form.Name;
			var titleBarHeight = ExtDevice.OnPlatform(20, 0);

			// Explicit-layout forms get 5 units of bottom padding; stacked forms get none.
			var buttonBarHeight = form.Data.UseExplicitLayout ? 5 : 0;

			Padding = new Thickness(2, titleBarHeight, 2, buttonBarHeight);

			// Assigned before buildView runs so that the submit command it creates, which reads
			// formViewModel when tapped, refers to this form.
			formViewModel = form;
			Content = buildView();

			form.SetBusy(false);

			// The draft button's command reads OnBackCallback only when tapped, so assigning it
			// after the content is built still reaches that command.
			OnBackCallback = onBack;
		}

		void SetFirstFocusedField(FieldDataFormViewModel form)
		{
			// Only devices with a hardware scanner have focus moved to the first focusable field;
			// on other devices focus is left alone.
			if (HasPhysicalScanner)
			{
				FdFocusUtil.FocusNextFocusableField(form.Fields, true, true, false, 500, "SCAN");
			}
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

			if (formViewModel == null)
				return;

            // Undoes the disable done by the submit command, so a page that is returned to can be
            // submitted again.
            if (SubmitButton != null)
                SubmitButton.IsEnabled = true;

            // This auto-submits once when the page comes back with SubmitToNextForm set. The flag
            // is cleared before Execute so the submit cannot run again. Pages without a
            // SubmitButton skip it.
            if (formViewModel.SubmitToNextForm)
            {
                if ((SubmitButton?.Command?.CanExecute(null)).GetValueOrDefault())
                {
                    formViewModel.SubmitToNextForm = false;
                    SubmitButton.Command.Execute(null);
                }
            }

            // A pending submit is cleared and CanExecute is re-evaluated, so the command state
            // matches the cleared flag.
            if (formViewModel.IsSubmitting)
			{
				formViewModel.IsSubmitting = false;
			    (SubmitButton?.Command as Command)?.ChangeCanExecute();

				// Submitting to 2020 is taking data to another form and is not 'completion'.
				// No data is committed until we go back to the owner and tap 'save' on the 2020 Details screen.
				if (!Config.Is2020Mode)
					formViewModel.DiscardGeoData();
			}
            else
            {
                // If returning to a form to edit it after navigating back after it was submitted, need to
                // clear out its values and revert them to what they were before the form was submitted the
                // first time so the form fields don't just have old, previously selected values.

                foreach (var field in formViewModel.Fields)
                {
                    field.SetPreviousSelectedValue();
                    var subfields = field.FupFields;

                    if (field.CurrentValue == null && subfields != null && subfields.Count > 0)
                    {
                        // If this field has no current value but it does have follow up sub fields
                        // that need values, set the current value to the default selected field value.
                        field.SetCurrentToDefault();
                    }
                }
            }

			// When DisplayTimeAtStop is on, the toolbar is rebuilt on every appearance.
			if(Config.DisplayTimeAtStop)
				CreateToolbar();

			// Runs last, so focus lands on fields that already hold their restored values.
			SetFirstFocusedField(formViewModel);
		}

		/// <summary>
		/// The text argument is a localization key that is resolved here.
		/// </summary>
		XButton GetSecondaryButton(string text)
        {
			return new XButton
			{
				ButtonStyle = XButtonStyle.Secondary,
				Text = Localization.GetString(text),
				VerticalOptions = LayoutOptions.End
			};
        }

		/// <summary>
		/// Only editable job-level forms whose owner is a Job with dependencies get the button. The
		/// ParameterOverride names must match the constructor parameter names of the resolved
		/// types, or the overrides are not applied.
		/// </summary>
		void BuildJobDependencyButton(StackLayout layout, FieldDataFormViewModel model, bool readOnly)
        {
			// We only display job dependencies at the top or job level form
			if (!readOnly && model.Level == Ralbebex.Mobile.Routing.Model.Enums.RouteLevel.Job && 
				model.Owner is Ralbebex.Mobile.Routing.Model.Models.Job job && job.HasDependencies)
			{
                var addJobDependencyButton = GetSecondaryButton("FieldData_ViewDependentJobs");
                addJobDependencyButton.Command = new Command(() =>
                {
                    Navigation.PushAsync(Container.Resolve<DependentJobListView>(
					    new ParameterOverride("viewModel", Container.Resolve<DependentJobListViewModel>(
						    new ParameterOverride("job", job))))
                    );
				});

                layout.Children.Add(addJobDependencyButton);
			}
        }

        /// <summary>
        /// The draft button takes column 0 of the button grid. Tapping it records feature usage,
        /// saves the owner's form as a draft and leaves all field-data forms.
        /// </summary>
        void AddSaveAsDraftButton(Grid grid, FieldDataFormViewModel form)
		{
			var button = GetSecondaryButton("FDFormButton_SaveAsDraft");

			button.Command = new Command(() =>
			{
				Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_FD_DRAFTS);

				FDFormInstanceUtil.SaveAsFDDraft(form.Owner, form.DatabaseId);

				// Want to exit all FD forms and go back to the previous screen.
				FieldDataUiService.ExitForms(OnBackCallback, false,
					true, false, false, true);
			});

			SaveAsDraft = button;
			grid.Children.Add(SaveAsDraft, 0, 0);
		}

        Button SubmitButton { get; set; }
		Button SaveAsDraft { get; set; }

		bool ReadOnly { get; set; }

		/// <summary>
		/// Builds the content in this order: an optional title, the fields, the job dependency
		/// button, the button grid, then the cancel button. The grid starts with two columns in a
		/// 1:3 width ratio (0.25 and 0.75 star).
		/// </summary>
		ScrollView GetFieldDataForm(FieldDataFormViewModel form, Action onSubmit, string ownerInfo = null, bool readOnly = false, bool singleFormOnly = false)
		{
			ReadOnly = readOnly;

			var layout = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				BackgroundColor = XScannableView.App.GetDefaultBackgroundColor()
			};

			var buttonGrid = new Grid
			{
				ColumnDefinitions =	new ColumnDefinitionCollection
				{
					new ColumnDefinition{ Width = new GridLength(0.25, GridUnitType.Star)},
					new ColumnDefinition{ Width = new GridLength(0.75, GridUnitType.Star)},
				}
			};

			ConstructFields(form, layout, ownerInfo, readOnly);

			BuildJobDependencyButton(layout, form, readOnly);

			// A form instance is looked up only in delivery mode; otherwise it stays null and the
			// submit command skips SetSubmitted.
			FieldDataFormInstance formInstance = null;
			if (Config.IsDeliveryMode)
			{
				var instances = FDFormInstanceUtil.GetFormInstances(form.Owner, form.DatabaseId);

				// With two or more instances, the error is logged and formInstance stays null, so
				// no instance is marked submitted. With none, a new one is created.
				if (instances.Count > 1)
					Logger.Error("Too many instances of form with name: " + form.Name);
				else
					formInstance = instances.FirstOrDefault() ??
						           FDFormInstanceUtil.CreateFormInstance(form.Owner, form.DatabaseId, FDFormInstanceType.FdForm, form.Action, !readOnly);

				// The draft button appears only in draft mode, in a multi-form flow, on an
				// editable form, with a permitted action; otherwise the first column is removed so
				// the submit button fills the grid.
				if (Config.FieldDataDraftMode && !singleFormOnly && !readOnly && FDFormInstanceUtil.IsPermittedAction(form.Action))
				{
					AddSaveAsDraftButton(buttonGrid, form);
				}
				else
				{
					buttonGrid.ColumnDefinitions.RemoveAt(0);
				}
			}

			// The label key is Common_OK for read-only forms. The command disables the button and
			// leaves ProcessSubmitButton on the view model to re-enable it. It then either exits
			// the forms (single form) or hands control to onSubmit.
			SubmitButton = BuildSubmitButton("FieldDataForm_Submit", readOnly ? "Common_OK" : "FD_Submit", () =>
			{
				if (formInstance != null)
					FDFormInstanceUtil.SetSubmitted(formInstance);
				SubmitButton.IsEnabled = false;
				formViewModel.ProcessSubmitButton = () => SubmitButton.IsEnabled = true;

				if (singleFormOnly)
				{
					FieldDataUiService.ExitForms(null, false, true, false, false, false);
				}
				else
				{
					onSubmit();
				}
			});

			if (Config.Is2020Mode)
			{
				// In 2020 mode the first column is removed here; the removal above runs only in
				// delivery mode, so the submit button always keeps one column.
				buttonGrid.ColumnDefinitions.RemoveAt(0);
			}

			// Submit always goes into the last column. Example: delivery mode with drafts keeps
			// two columns, so draft sits in column 0 and submit in column 1. Outside delivery and
			// 2020 mode, the two columns stay and submit takes the wider column 1.
			buttonGrid.Children.Add(SubmitButton, buttonGrid.ColumnDefinitions.Count - 1, 0);
			layout.Children.Add(buttonGrid);

			// The cancel button is added only through ExtDevice.OnPlatform, so whether it appears
			// depends on the platform.
			ExtDevice.OnPlatform(() =>
			{
				var cancelButton = BuildCancelButton("FieldDataForm_Cancel", "Common_Cancel", OnCancel);
				layout.Children.Add(cancelButton);
			});

			return new ScrollView { Content = layout };
		}

		/// <summary>
		/// Cancel goes through SendBackButtonPressed rather than popping the page itself.
		/// </summary>
		void OnCancel()
		{
			SendBackButtonPressed();
		}

        /// <summary>
        /// The binding context is not set automatically (SetBindingContextManually returns true),
        /// so it is set to the form here, and only for explicit layouts.
        /// </summary>
        public FieldDataFormView GetFieldDataMobileFormPage(FieldDataFormViewModel form, Action<string> onSubmit, Action onBack = null, string displayName = null)
		{
            BuildFormPage(form, onBack, () =>
            {
                return GetMobileForm(form, onSubmit);
            });

			if (form.Data.UseExplicitLayout)
			{
				BindingContext = form;
			}

            return this;
        }

		ScrollView GetMobileForm(FieldDataFormViewModel form, Action<string> onSubmit, string displayName = null)
		{
			var layout = new VerticalStackLayout();

			ConstructFields(form, layout, displayName);

			layout.Children.Add(BuildMobileFormButtonBar(form, onSubmit));

			// Continuous scanning is used when any complex list field does not verify a single
			// item, or when the config enables it for all forms.
			UseContinuousScan = form.Fields.Any(f => ControlTypes.GetControlType(f) == "COMPLEXLISTCONTROL" && !f.Data.VerifySingleItem) ||
			                    Config.EnableContinuousScanning;

			return new ScrollView { Content = layout };
		}

		/// <summary>
		/// ButtonConfig holds entries separated by ';', each written as label:action, and every
		/// entry must contain a colon because parts[1] is read. Example: "OK:[DONE];Skip:SKIP"
		/// gives a done button labelled OK that calls onSubmit("[DONE]") and a generic button
		/// labelled Skip that calls onSubmit("SKIP"). A single entry always becomes the done
		/// button.
		/// </summary>
		View BuildMobileFormButtonBar(FieldDataFormViewModel form, Action<string> onSubmit)
		{
			var buttonBar = BuildButtonBar();

			var buttons = form.Data.ButtonConfig.Split(';').ToList();

			buttons.ForEach(b =>
			{
				var parts = b.Split(':');

				if (buttons.Count == 1 || parts[1] == "[DONE]")
				{
					buttonBar.AddDoneButton(() =>
					{
						onSubmit(parts[1]);
					}, label: parts[0]);
				}
				else
				{
					buttonBar.AddButton(parts[0], "GenericButton.png", () => onSubmit(parts[1]));
				}
			});

			return buttonBar;
		}
		
		/// <summary>
		/// The owner title and its separator appear only when ownerInfo is given. The trailing
		/// spacer is added only for stacked layouts.
		/// </summary>
		private void ConstructFields(FieldDataFormViewModel form, StackLayout layout, string ownerInfo = null, bool readOnly = false)
		{
			if (ownerInfo != null)
			{
				var title = CreateLabel("FieldDataForm_Title", ownerInfo, NamedSize.Large, FontAttributes.Bold);
				title.Margin = new Thickness(2, 4, 2, 2);

				layout.Children.Add(title);
				layout.Children.Add(new XSeparator());
			}

			if (form.Data.UseExplicitLayout)
			{
				PlaceMobileFormFields(form, layout, readOnly);
			}
			else
			{
				StackMobileFormFields(form, layout, readOnly);
				layout.Children.Add(new XSpacer(height: 10));
			}
		}

		/// <summary>
		/// Each field is followed by a separator. The spawned entry is ignored here, so stacked
		/// fields never enter ScanEntryList.
		/// </summary>
		void StackMobileFormFields(FieldDataFormViewModel form, StackLayout layout, bool readOnly)
		{
			foreach (var field in form.Fields)
			{
				Entry spawnedEntry;
				var control = FieldDataViewBase.GetControlView(this, field, out spawnedEntry, readOnly, explicitLayout: false);
				layout.Children.Add(control);
				layout.Children.Add(new XSeparator());
			}
		}

		/// <summary>
		/// Example: Xpos 115 in a container 400 wide gives 400 * 115 / 230 = 200.
		/// </summary>
		double ToXPixels(RelativeLayout parent, int x)
		{
			return parent.Width * (x / WindowsMobileScreenWidth);
		}
		
		double ToYPixels(double height, int y)
		{
			return height * (y / WindowsMobileScreenHeight);
		}
		double ToYPixels(RelativeLayout parent, int y)
		{
			return ToYPixels(parent.Height, y);
		}

		void PlaceMobileFormFields(FieldDataFormViewModel form, StackLayout layout, bool readOnly)
		{
			var winMobileContainer = new RelativeLayout
			{
				WidthRequest = .95 * Config.DeviceInfo.ScreenWidth,
				HeightRequest = .7 * Config.DeviceInfo.ScreenHeight,
				BackgroundColor = XScannableView.App.GetDefaultBackgroundColor()
			};

			// Ten grid units of the requested height are subtracted from every Y, so a field at
			// Ypos 10 lands at the top. Example: with a HeightRequest of 460, yOffset is 460 * 10
			// / 230 = 20. Y positions themselves scale with the container's height at layout time.
			double yOffset = ToYPixels(winMobileContainer.HeightRequest, 10);

			foreach (var field in form.Fields)
			{
				// BUTTON fields are not placed; the button bar built from ButtonConfig supplies
				// the buttons.
				if (field.Data.Type == "BUTTON")
					continue;

				Entry spawnedEntry;
				var control = FieldDataViewBase.GetControlView(this, field, out spawnedEntry, readOnly, explicitLayout: true);

				// For a scannable field, its empty entry is registered for ordered filling and
				// focusing it makes the field the scan target. A StackLayout control contributes
				// its children whose exact type is CustomEntry and whose text is empty.
				if (field.Data.Scannable)
				{
					if (spawnedEntry != null)
					{
						SetScanEntryByPosition(spawnedEntry, field.Data.Xpos, field.Data.Ypos);

						spawnedEntry.Focused += (s, e) =>
						{
							FocusedField = field;
						};
					}
					else if(control is StackLayout sl)
					{
						var entries = sl.Children.Where(ent => ent.GetType() == typeof(CustomEntry))
							.Where(x => String.IsNullOrEmpty(((CustomEntry)x).Text));

						foreach (var entry in entries)
						{
							var ent = (CustomEntry) entry;

							SetScanEntryByPosition(ent, field.Data.Xpos, field.Data.Ypos);

							ent.Focused += (s, e) =>
							{
								FocusedField = field;
							};
						}
					}

					// A single scannable field is enough to show the scan button and allow scans
					// for the whole page.
					form.ScanButtonIsVisible = true;
					ScanAllowed = true;
				}

				// The constraints are lambdas evaluated at layout time, so positions follow the
				// container's actual size, not its requested size.
				winMobileContainer.Children.Add(
					control,
					Constraint.RelativeToParent(parent => ToXPixels(parent, field.Data.Xpos)),
					Constraint.RelativeToParent(parent => ToYPixels(parent, field.Data.Ypos) - yOffset),
					Constraint.RelativeToParent(parent => ToXPixels(parent, field.Data.Width)),
					Constraint.RelativeToParent(parent => ToYPixels(parent, field.Data.Height))
				);
			}

			// Scanning is enabled once after the loop, and ScanIsVisible is raised so bindings
			// pick up the change.
			if (form.ScanButtonIsVisible)
			{
				ScanningEnabled = true;
				OnPropertyChanged("ScanIsVisible");
			}

			layout.Children.Add(winMobileContainer);
		}

		/// <summary>
		/// Only entries with no text are registered. The key packs Y above the low 8 bits and X in
		/// them. Example: X 20, Y 3 gives 3 * 256 + 20 = 788, so keys order by Y and then X while X
		/// stays below 256.
		/// </summary>
		void SetScanEntryByPosition(Entry entry, int posX, int posY)
		{
			if (String.IsNullOrEmpty(entry.Text))
			{
				var pos = (posY << 8) | posX;
				ScanEntryList.AddEntry(entry, pos);
			}
		}

		/// <summary>
		/// The handler is given the read-only state, the caller's back callback and FdCleanup as
		/// the cleanup for a cancelled exit; its result decides whether back navigation is handled.
		/// </summary>
		protected override bool OnNavigationBack()
		{
			var backHandler = new BackButtonHandler
			{
				ReadOnly = ReadOnly,
				OnBackCallback = OnBackCallback,
				CanceledCleanup = FdCleanup
			};

			return backHandler.OnBackButtonPressed();
		}

		/// <summary>
		/// Steps the form index back, discards the form's data and unpauses the stop timer; a null
		/// Route passes null to Unpause.
		/// </summary>
		protected void FdCleanup()
		{
			FieldDataUiService.DecrementFormIndex();
			formViewModel.DiscardData();
			// Not a result of a scan (possible multiscan, dunno), but we've paused it anyway.
			TimeSpentAtStopUtil.Unpause(formViewModel.Route?.SelectedStop);
		}

		/// <summary>
		/// Resolved on each access; the as-cast yields null if the registered service is not a
		/// FieldDataUiService.
		/// </summary>
		protected FieldDataUiService FieldDataUiService => (Container.Resolve<IFieldDataUiService>() as FieldDataUiService);

		protected override void HandleBarcode(BarcodeResult result)
		{
			if (!ScanAllowed)
			{
				BadBeep();
				return;
			}
			
			if (result.Success)
			{
				if (string.IsNullOrEmpty(result.Barcode))
				{
					BadBeep();
					Logger.Warning("FD - BarcodeResult.Barcode is empty");
					return;
				}

                // In an explicit layout the scan goes to the focused complex list, then to the
                // focused value. Only with no focused field does it go to the next empty entry. A
                // focused field that matches neither branch ignores the scan without a beep.
                if (formViewModel?.Data?.UseExplicitLayout == true)
                {
                    if(FocusedField is ComplexListControlFormFieldViewModel fieldModel && fieldModel.SetEntryText != null)
                    {
                        fieldModel.SetEntryText(result.Barcode);
                        fieldModel.SendCompletedEntry?.Invoke();
                        CreateNewEntry?.Invoke();
                    }
                    else if (FocusedField?.FocusableValue is FieldDataValueViewModel focusedValue)
                    {
                        focusedValue.Value = result.Barcode;
                        CreateNewEntry?.Invoke();
                    }
                    else if (FocusedField == null)
                    {
                        var nextEntry = ScanEntryList.GetNext();
                        if (nextEntry != null)
                        {
                            // Text is cleared first so the barcode is assigned as a change even if
                            // it equals the old text. If the entry is still empty afterwards, the
                            // next index is moved back by one so the same entry receives the
                            // following scan.
                            nextEntry.Text = string.Empty;
                            nextEntry.Text = result.Barcode;
                            if (string.IsNullOrEmpty(nextEntry.Text))
                                ScanEntryList.ModifyNextIndex(-1);
                            else
                                nextEntry.SendCompleted();
                        }
                        else
                            BadBeep();
                    }
                }
                else
                {
                    // Stacked forms pass the barcode to CheckFieldDataScannableFields, flagged as
                    // a successful scan.
                    CheckFieldDataScannableFields(result.Barcode, true);
                }
			}
			else
			{
				// A failed scan is only logged; it causes no beep and changes no field.
				Logger.Warning("FD - BarcodeResult.Success = false");
			}
        }

        /// <summary>
        /// Writes a scan into FocusedField and then moves focus on; with no focused field it beeps
        /// and stops.
        /// </summary>
        public void CheckFieldDataScannableFields(string result, bool success = true)
        {
            if (FocusedField == null)
            {
                BadBeep();
                return;
            }

            if (FocusedField is ComplexListControlFormFieldViewModel fieldModel)
            {
                fieldModel.SetEntryText?.Invoke(result);
                CreateNewEntry?.Invoke();
            }
            else
            {
                // Set the value first, and then ask the FD iterator to go to the next writeable control.

                FieldDataValueViewModel value = FocusedField.CurrentValue ??
                                               FocusedField.Values.FirstOrDefault(v => v.ValueIsFocused);

				if (value != null)
				{
					value.Data.Scanned = success;
					value.Value = result;
				}

                // First, attempt to focus to the next field that can accept data. If that fails (end of screen) and this field 
                // accepts free form then just start a new entry and clear the old one set the focus there.
                if (!FdFocusUtil.FocusNextFocusableField(FocusedField, true))
                {
                    if (FdFocusUtil.FocusNextFocusableField(FocusedField, false, true))
                    {
                        CreateNewEntry?.Invoke();
                    }
                    else
                    {
                        FdFocusUtil.FocusNextFocusableField(FocusedField, false, false, true);
                    }
                }
            }
        }

        /// <summary>
        /// Plays the error tone through the platform service resolved on each call.
        /// </summary>
        private void BadBeep()
		{
			Resolver.Resolve<IPlatformSpecificService>().BadBeep(false);
		}

		private void GoodBeep()
		{
			Resolver.Resolve<IPlatformSpecificService>().GoodBeep(false);
		}
	}
}
