/*
 * Drives a page for adding an unplanned stop, accident or break to the serviced trip. LoadData
 * creates the pending stop through AddStopUtil and, in delivery mode, builds one labelled entry
 * per configured field; later it creates the add command. User edits go into that stop, and each
 * change calls OnPropertiesChanged, so DoneIsVisible re-enables or disables the add command. A
 * click runs OnAddStopButtonClicked, which may offer an existing stop with the same customer
 * number. It then runs ChooseStatus, whose AddStop callback validates the stop in FilledValues and
 * hands it to AddStopUtil.AddStopToRoute. The _adding flag is shared by these steps to block a
 * second add. LoadData must run first, because StopToAdd and AddStopButtonCommand are null before
 * it.
 */
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Routing.Model.Enums;
using Unity;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Scripts;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.Views;
using GARVEVEX.Foundation.Scanning.Interfaces;
using GARVEVEX.Foundation.Scanning.Models;
using Xamarin.Forms;
using Extensions = Ralbebex.Mobile.Core.Extensions.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;

// ReSharper disable PossibleMultipleEnumeration

namespace Ralbebex.Mobile.Ui.ViewModels
{
	/// <summary>
	/// Holds one pending Stop (StopToAdd) that the page's properties write into until it is added
	/// to the route.
	/// </summary>
	public class AddUnplannedStopViewModel : MlxViewModel
	{		
		#region Properties

		/// <summary>
		/// We use it so add stop button can be disabled when we're already trying to add stop
		/// </summary>
		private bool _adding;

		/// <summary>
		/// Command that is called for adding stop to the route
		/// </summary>
		public Command AddStopButtonCommand { get; set; }

		/// <summary>
		/// Writes straight through to StopToAdd, so StopToAdd must already exist. It raises no
		/// change for CustomerNumber itself, only for the values that depend on it.
		/// </summary>
		public string CustomerNumber
		{
			get => customerNumber;
			set
			{
				customerNumber = value;
				StopToAdd.CustomerNumber = value;
				OnPropertiesChanged(); // to be able to enable/disable add button
			}
		}

		private string jobNumber;

		public string JobNumber
		{
			get => jobNumber;
			set
			{
				jobNumber = value;
				OnPropertyChanged(nameof(JobNumber));
				OnPropertiesChanged(); // to be able to enable/disable add job button
			}
		}

		/// <summary>
		/// Only the field is stored; the six SelectedCustomer* values below are computed from it,
		/// so each one gets its own change notice here.
		/// </summary>
		public Customer SelectedCustomer
		{
			get => selectedCustomer;
			set
			{
				selectedCustomer = value;
				OnPropertyChanged(nameof(SelectedCustomer));
				OnPropertiesChanged();
				OnPropertyChanged(nameof(SelectedCustomerNumber));
				OnPropertyChanged(nameof(SelectedCustomerName));
				OnPropertyChanged(nameof(SelectedCustomerStreet));
				OnPropertyChanged(nameof(SelectedCustomerCity));
				OnPropertyChanged(nameof(SelectedCustomerState));
				OnPropertyChanged(nameof(SelectedCustomerZip));
			}
		}
		public string SelectedCustomerNumber => SelectedCustomer?.Number;
		/// <summary>
		/// Falls back to the localized button prompt when there is no customer or the customer has
		/// no name.
		/// </summary>
		public string SelectedCustomerName => SelectedCustomer?.Name ?? Localization.GetString("PaymentAdd_SelectCustomerButtonDefaultText");
		public string SelectedCustomerStreet => SelectedCustomer?.Street;
		public string SelectedCustomerCity => SelectedCustomer?.City;
		public string SelectedCustomerState => SelectedCustomer?.State;
		public string SelectedCustomerZip => SelectedCustomer?.Zip;

		/// <summary>
		/// StopType has no field of its own; it lives on StopToAdd, so replacing StopToAdd also
		/// changes it.
		/// </summary>
		public StopTypes StopType
		{
			get => StopToAdd.StopType;
			set {
				StopToAdd.StopType = value;
				OnPropertiesChanged();
			}
		}
		public string StopTypeText
		{
			get
			{
				// BreakChooseActivityType acts as a "nothing chosen yet" state. It shows a prompt
				// in the detail colour, and DoneIsVisible stays false.
				if (StopType == StopTypes.BreakChooseActivityType)
				{
					return Localization.GetString("AddStop_ActivityType", false);
				}

				return Localization.GetEnumString(StopType);
			}
		}
		public Color StopTypeTextColor => App.GetResourceColor(StopType == StopTypes.BreakChooseActivityType ? "DetailTextColor" : "TextColor");
		public bool IsOffDuty => StopType == StopTypes.OffDuty;
		/// <summary>
		/// Accident counts as unplanned here. ShowBreak is the exact complement, so only one of the
		/// two sections is ever shown.
		/// </summary>
		public bool ShowUnplanned => StopToAdd.StopType == StopTypes.UNPLANNED || StopToAdd.StopType == StopTypes.Accident;
		public bool AddJobIsVisible => StopToAdd.StopType == StopTypes.Accident;
		public bool ShowBreak => !ShowUnplanned;
		public string RightInfo
		{
			get
			{
				string result = string.Empty;
				if (AddJobIsVisible)
				{
					// For example, an accident stop with two jobs gives the localized count text
					// for 2; a stop with no job list counts as 0. Every other type gives an empty
					// string.
					var jobs = StopToAdd.HasJobs ? StopToAdd.Jobs.Count : 0;
					result = Localization.FormatCount("AddStop_JobCountInfo", jobs);
				}
				return result;
			}
		}

		public bool DoneIsVisible
		{
			get
			{
				// Note the precedence in the merchandiser branch: && binds tighter than ||. So any
				// break type passes, and an unplanned or accident stop passes only once it has a
				// customer number.
				var result = !_adding && !(StopType == StopTypes.BreakChooseActivityType);
				if (result)
				{
					if (Config.IsMerchandiser)
					{
						result = ShowUnplanned && !string.IsNullOrEmpty(CustomerNumber) || ShowBreak;
					}
					else if (Config.Is2020Mode)
					{
						result = !string.IsNullOrEmpty(SelectedCustomerNumber) && StopToAdd?.HasJobs == true;
					}
					else if (ShowUnplanned)
					{
						// Every required configured field must hold a non-empty value. An empty
						// configuration passes, because All is true on no elements.
						result = UiConfiguration.Values.All(val => !val.Required || !string.IsNullOrEmpty(val.Value));
					}
					else
					{
						result = ShowBreak;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Keyed by the entry control that CreateEntryFromElement built, so an entry event can find
		/// its field definition.
		/// </summary>
		public Dictionary<Entry, UnplannedStopUiElement> UiConfiguration { get; set; }
		public StackLayout Elements { get; set; }
		#endregion

		#region Constructor
		public AddUnplannedStopViewModel()
		{
			// empty
		}

		#endregion

		#region Underlined properties
		/// <summary>
		/// Resolved when the object is built and resolved again in OnRouteUpdate.
		/// </summary>
		private IRoute Route { get; set; } = Resolver.Resolve<IRoute>();
		public PropertyExtractor PropertyExtractor { get; } = Resolver.Resolve<PropertyExtractor>();
		private string customerNumber = string.Empty;
		private Customer selectedCustomer = new Customer();
		#endregion

		#region Methods

		/// <summary>
		/// CanExecute predicate of AddStopButtonCommand; it is re-evaluated only when
		/// ChangeCanExecute is called.
		/// </summary>
		private bool AddButtonEnabled(object obj) { return DoneIsVisible; }

		/// <summary>
		/// Clears the element's stored value and appends a bold label and then a RestrictedEntry to
		/// the layout. The label marks required fields. The entry's MaxLengthKey is "Stop" plus the
		/// stop property name that PropertyExtractor maps from element.Mapping.
		/// </summary>
		private Entry CreateEntryFromElement(StackLayout elements, UnplannedStopUiElement element)
		{
			element.Value = string.Empty;
			var label = new Label
			{
				Text = element.Required ? Localization.Format("AddStop_Required", element.Name) : Localization.PromptString(element.Name),
				FontAttributes = FontAttributes.Bold,
				HorizontalOptions = LayoutOptions.Start,
				Margin = new Thickness(4, 8, 4, 4),
				AutomationId = $"AddUnplannedStop_{element.Name}_Label",
			};
			label.FontSize = Device.GetNamedSize(NamedSize.Small, label);
			elements.Children.Add(label);
			var mapping = $"Stop{PropertyExtractor.GetStopPropertyName(element.Mapping)}";

			var entry = new RestrictedEntry
			{
				MaxLengthKey = mapping,
				Placeholder = element.Name,
				Text = string.Empty,
				IsEnabled = !element.ReadOnly,
				AutomationId = $"AddUnplannedStop_{element.Name}"
			};
			// Listening to both Completed and Unfocused stores the text whether the user presses
			// return or just leaves the field.
			entry.Completed += ValueProvided;
			entry.Unfocused += ValueProvided;
			elements.Children.Add(entry);
			return entry;
		}

		private void ValueProvided(object sender, EventArgs eventArgs)
		{
			var entry = sender as Entry;
			// Empty text is stored too, so clearing a field clears a value that was stored
			// earlier. Only entries created by CreateEntryFromElement are in UiConfiguration.
			if (entry == null || !UiConfiguration.ContainsKey(entry))
			{
				return;
			}
			UiConfiguration[entry].Value = entry.Text ?? string.Empty;
			// Re-evaluates DoneIsVisible so the required-field check sees the new value.
			OnPropertiesChanged();
		}

		/// <summary>
		/// Returns the field if it is set; otherwise it returns a new AddStopUtil whose
		/// dependencies are filled in by the container.
		/// </summary>
		protected AddStopUtil AddStopUtil => this.addStopUtil ?? this.Container.BuildUp(new AddStopUtil());
		private AddStopUtil addStopUtil;

		/// <summary>
		/// Method for loading current data
		/// </summary>
		public void LoadData()
		{
			// Resetting stopTypes makes StopTypeList rebuild from the current configuration on
			// next read.
			_adding = false;
			stopTypes = null;
			var locationKeyPrefix = Config.Is2020Mode ? "UNPLANNED_" : null;
			StopToAdd = AddStopUtil.InitAddedStop(null, locationKeyPrefix);
			if (!Config.IsMerchandiser)
			{
				UiConfiguration = new Dictionary<Entry, UnplannedStopUiElement>();
				Elements = new VerticalStackLayout();
				// Visibility is bound by property name, so the generated fields show only for
				// unplanned or accident stops.
				Elements.SetBinding(VisualElement.IsVisibleProperty, nameof(ShowUnplanned));
				if (Config.IsDeliveryMode)
				{
					Config.UnplannedStopConfiguration.ForEach(element => UiConfiguration.Add(CreateEntryFromElement(Elements, element), element));
				}
				// A non-null job list is needed by TryToAddJob, which enumerates it without a null
				// check.
				StopToAdd.Jobs = new List<Job>();
			}

			// Created once; later LoadData calls keep the same command, so existing bindings stay
			// valid.
			if (AddStopButtonCommand == null)
			{
				AddStopButtonCommand = new Command(o => this.OnAddStopButtonClicked(), AddButtonEnabled);
			}
			// Runs after the command exists, because the setter calls OnPropertiesChanged, which
			// calls ChangeCanExecute on it. It also clears the customer number on the new stop.
			CustomerNumber = string.Empty;
		}
		/// <summary>
		/// Called after add stop button has been clicked.
		/// This method opens up a page from which user can choose in which manner he wants to add service
		/// to currently (after pressing add stop button) selected stop.
		/// </summary>
		public void OnAddStopButtonClicked()
		{
			Logger.Information("Add stop button clicked");
			if (StopType == StopTypes.UNPLANNED)
			{
				// Only UNPLANNED stops are matched by customer number. If a stop matches, the user
				// either goes back to it or still adds a new one.
				var similarStop = Route.ServicedTrip.Stops.FirstOrDefault(s => s.CustomerNumber == StopToAdd.CustomerNumber);
				if (similarStop != null)
				{
					if (similarStop.HasFinalStatus)
					{
						new OptionDialog
						{
							Title = "AddStop_Title",
							Message = "AddStop_SameCustomerNumber",
							MessageData = similarStop.StopName,
							Button1Text = "AddStop_RevisitStop",
							Button2Text = "AddStop_AddNew",
							OnButton1 = () =>
							{
								Device.BeginInvokeOnMainThread(async () =>
								{
									// Leaves this page first, then opens the revisit page in its
									// place.
									await Navigation.PopAsync();
									await Navigation.PushAsync(Resolver.Resolve<AddRevisitStopPage>());
								});
							},
							OnButton2 = ChooseStatus
						}.Show();
					}
					else
					{
						var status = Localization.GetEnumString(similarStop.Status);
						new OptionDialog
						{
							Title = "AddStop_Title",
							Message = "AddStop_SameCustomerNumberUnfinished",
							MessageData = new object[] { similarStop.StopName, status },
							Button1Text = "AddStop_ServiceStop",
							Button2Text = "AddStop_AddNew",
							OnButton1 = () =>
							{
								// Making the existing stop the selected one and leaving the page
								// lets the user service it instead of adding a duplicate.
								Route.SelectedStop = similarStop;
								Navigation.PopAsyncOnMainThread();
							},
							OnButton2 = ChooseStatus
						}.Show();
					}
				}
				else
				{
					ChooseStatus();
				}
			}
			else
			{
				if (Config.IsDeliveryMode)
				{
					ChooseStatus();
				}
				else
				{
					// Outside delivery mode the stop's customer and address come from the picked
					// customer, not from the generated fields.
					StopToAdd.CustomerNumber = SelectedCustomerNumber;
					StopToAdd.ContactName = SelectedCustomerName;
					StopToAdd.Address = SelectedCustomerStreet;
					StopToAdd.City = SelectedCustomerCity;
					StopToAdd.State = SelectedCustomerState;
					StopToAdd.PCode = SelectedCustomerZip;
					ChooseStatus();
				}
			}
		}

		public async Task ProcessScan()
		{
			var scanningService = Resolver.Resolve<IScanningService>();
			var result = await scanningService.ReadAsync();
			// A failed read is ignored silently.
			if (result.Success)
			{
				result = Mobile.Core.Extensions.Extensions.RemoveFNC1(result); // Handle algorithm for processing FNC1 indicator byte
				// FNC1 handling happens before the duplicate check, so names are compared without
				// that marker.
				TryToAddJob(result.Barcode, () => OpenAddItempage(result.Barcode));
			}
		}

		private void TryToAddJob(string jobName, Action onSuccess)
		{
			// Checks the name against the jobs on every non-depot stop of the trip and against
			// jobs already on the pending stop. The comparison is an ordinal, case-sensitive
			// Equals.
			var jobExists = Route.ServicedTrip.Stops.Where(s => !s.IsDepot).SelectMany(s => s.Jobs).Any(j => jobName.Equals(j.JobName)) ||
							StopToAdd.Jobs.Any(j => jobName.Equals(j.JobName));

			if (jobExists)
			{
				var message = new ErrorDialog
				{
					Message = Localization.Format("AddJob_OrderAlreadyExists", jobName)
				};
				message.Show();
			}
			else
			{
				onSuccess();
			}
		}


		public void OnAddJobButtonClicked()
		{
			// In 2020 mode an order number is asked for first, and an empty answer adds nothing.
			// If the stop already has jobs, the user must confirm before the item page opens.
			if (Config.Is2020Mode)
			{
				new InputDialog
				{
					Title = "AddJob_OrderNumber",
					Options =
					{
						new InputDialog.Option("AddJob_OrderNumber")
					},
					OnOk = texts =>
					{
						JobNumber = texts[0];

						if (!string.IsNullOrEmpty(JobNumber))
						{
							TryToAddJob(JobNumber, () =>
							{
								if (StopToAdd.HasJobs)
								{
									new ConfirmationDialog
									{
										Message = Localization.Format("AddJob_OrderAlreadyAdded"),
										OnOk = () => OpenAddItempage(JobNumber),
									}.Show();
								}
								else
								{
									JobUtil.CreateJobToAdd(Route, StopToAdd, Localization);
									OpenAddItempage(JobNumber);
								}
							});
						}
					}
				}.Show();
			}
			else
			{
				JobUtil.CreateJobToAdd(Route, StopToAdd, Localization);
				OpenAddItempage();
			}
		}

		/// <summary>
		/// Builds a job on the pending stop and uses jobName, when given, as its name.
		/// OnPropertiesChanged is passed to the item page so the job count and the Done state
		/// refresh after items are added.
		/// </summary>
		private void OpenAddItempage(string jobName = null, Action onDone = null)
		{
			var job = JobUtil.CreateJobToAdd(Route, StopToAdd, Localization);
			if (jobName != null)
			{
				job.JobName = jobName;
			}
			var uaMode = Config.Is2020Mode;

			var addItemPage = AddItemsPage.Resolve(Container, StopToAdd, job, true, null, false, false, uaMode, OnPropertiesChanged);

			Device.BeginInvokeOnMainThread(async () =>
			{
				await Navigation.PushAsync(addItemPage);
			});
		}

		private void ChooseStatus()
		{
			// The button stays disabled while a status is being chosen; the last callback passed
			// to OnAddStop re-enables it.
			_adding = true;
			OnPropertiesChanged();
			// The third argument makes off-duty and break stops take the break path in
			// AddStopUtil.
			AddStopUtil.OnAddStop(Route, StopToAdd, IsOffDuty || StopToAdd.IsBreak, AddStop, () =>
			{
				_adding = false;
				OnPropertiesChanged();
			});
		}

		private void AddStop(RoutingStatus status)
		{
			if (Config.IsMerchandiser)
			{
				if (StopToAdd.StopType != StopTypes.UNPLANNED)
				{
					StopToAdd.CustomerNumber = string.Empty;
					StopToAdd.StopName = Localization.GetEnumString(StopType);
				}
				else
				{
					// For example, customer number 1234 gives the localized "unplanned" word
					// followed by " - 1234".
					StopToAdd.StopName = $"{Localization.GetString("StopName_Unplanned")} - {StopToAdd.CustomerNumber}";
				}
			}
			else
			{
				if (Config.Is2020Mode) // store entered customer location name as stop name, not AN stop name
				{
					StopToAdd.StopName = SelectedCustomer.Name;
				}
				// On a failed check only the flag is cleared; the command's CanExecute is not
				// refreshed here.
				if (!FilledValues())
				{
					_adding = false;
					return;
				}
			}

			// The first two callbacks set and clear the busy state; the third raises BreakStarted
			// with the added stop as sender.
			AddStopUtil.AddStopToRoute(StopToAdd, status,
				() => this.UpdateAddStopButton(true),
				() => this.UpdateAddStopButton(false),
				() => this.BreakStarted?.Invoke(StopToAdd, EventArgs.Empty),
				true);

		}

		private void UpdateAddStopButton(bool adding)
		{
			_adding = adding;
			// The CanExecute refresh is posted to the main thread so the button updates there.
			Device.BeginInvokeOnMainThread(AddStopButtonCommand.ChangeCanExecute);
		}

		private bool FilledValues()
		{
			// Breaks carry no jobs, so any collected jobs are dropped and the field checks are
			// skipped.
			if (StopToAdd.IsBreak)
			{
				StopToAdd.Jobs = new List<Job>();
				return true;
			}
			foreach (var element in UiConfiguration.Values)
			{
				// Each mapped value is written onto the stop; the first one PropertyExtractor
				// rejects stops the add with an alert naming that field.
				if (!string.IsNullOrEmpty(element.Mapping) &&
					!PropertyExtractor.SetStopValue(StopToAdd, element.Mapping, element.Value))
				{
					Alert(Localization.Format("AddStop_ValueErrorMessage", element.Name), Localization.GetString("AddStop_ValueError"), Localization.GetString("Common_OK"));
					return false;
				}
			}
			if (!StopToAdd.HasJobs)
			{
				Alert("AddStop_NoJobs", "AddStop_ValueError");
				return false;
			}
			// The stop type follows its jobs. All pickups give PICKUP and all drop-offs give
			// DropOff. A mix, such as two pickups and one drop-off, gives BOTH.
			if (StopToAdd.Jobs.All(j => j.JobType == StopTypes.PICKUP))
			{
				StopToAdd.StopType = StopTypes.PICKUP;
			}
			else if (StopToAdd.Jobs.All(j => j.JobType == StopTypes.DropOff))
			{
				StopToAdd.StopType = StopTypes.DropOff;
			}
			else
			{
				StopToAdd.StopType = StopTypes.BOTH;
			}
			return true;
		}

		/// <summary>
		/// Called when route is updated. It sets route to current. If user is in process of adding stop,
		/// newly created instance of the stop is set to current route.
		/// </summary>
		[SubscribesTo("RouteUpdated")]
		public void OnRouteUpdate(object sender, EventArgs e)
		{
			Logger.Information($"{GetType().FullName} Route updated - subscribed RouteUpdatedEvent");
			Route = Resolver.Resolve<IRoute>();
			// Assigning the stop and its type back onto themselves goes through the StopType
			// setter. That raises OnPropertiesChanged, so bindings refresh after a route update.
			if (StopToAdd == null)
			{
				return;
			}
			var stop = StopToAdd;
			var type = StopType;
			StopToAdd = stop;
			StopType = type;
		}

		public void OnPropertiesChanged()
		{
			OnPropertyChanged(nameof(DoneIsVisible));
			OnPropertyChanged(nameof(AddJobIsVisible));
			OnPropertyChanged(nameof(ShowBreak));
			OnPropertyChanged(nameof(ShowUnplanned));
			OnPropertyChanged(nameof(RightInfo));
			OnPropertyChanged(nameof(StopType));
			OnPropertyChanged(nameof(StopTypeText));
			OnPropertyChanged(nameof(StopTypeTextColor));
			// Throws if called before LoadData has created the command.
			AddStopButtonCommand.ChangeCanExecute();
		}


		/// <summary>
		/// Event triggered when stop has been started. All the information about started stop
		/// are passed in e parameter (being Stop object instance)
		/// </summary>
		[Publishes("BreakStarted")]
		public event EventHandler BreakStarted;

		/// <summary>
		/// Null until LoadData runs.
		/// </summary>
		private Stop StopToAdd { get; set; }

		public List<StopTypes> StopTypeList
		{
			get
			{
				// Built once and cached until LoadData clears it. Order is off-duty, business,
				// fuel, sleep, lunch, break, each only when enabled; the list may be empty.
				if (stopTypes == null)
				{
					var breakInfo = new BreakChecker(Config.EnableAddBreak);
					stopTypes = new List<StopTypes>();
					
					if (Config.EnableAddPersonalStop)
					{
						stopTypes.Add(StopTypes.OffDuty);
					}

					if (breakInfo.BusinessEnabled)
					{
						stopTypes.Add(StopTypes.BUSINESS);
					}
					if (breakInfo.FuelEnabled)
					{
						stopTypes.Add(StopTypes.FUEL);
					}
					if (breakInfo.SleepEnabled)
					{
						stopTypes.Add(StopTypes.SLEEP);
					}
					if (breakInfo.LunchEnabled)
					{
						stopTypes.Add(StopTypes.LUNCH);
					}
					if (breakInfo.BreakEnabled)
					{
						stopTypes.Add(StopTypes.BREAK);
					}
				}
				return stopTypes;
			}
		}
		private List<StopTypes> stopTypes;

		#endregion
	}
}
