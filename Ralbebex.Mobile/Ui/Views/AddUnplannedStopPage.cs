/*
 * Builds the page for adding an unplanned stop, picking its content by configuration: a
 * customer-number entry for merchandisers, the view model's Elements for delivery, otherwise a
 * customer picker with read-only address fields. The body is built lazily on first appearance,
 * after the view model loads data and the title and stop type are set from AddCustomerStop. The
 * picker keeps a label-to-customer map its selection callback reads, and its explicit option
 * pushes a customer-creation page whose accept callback sets the selected customer. Returning to
 * the page only refreshes properties.
 */
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Core;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Ui.ViewModels.Payments;
using Ralbebex.Mobile.Ui.Views.Payments;
using GARVEVEX.Foundation.Ui.Core;
using Ralbebex.Mobile.Ui.Core.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.UiControls.XamlControls;
using GARVEVEX.Foundation.Scanning.Interfaces;
using Unity;
using Unity.Resolution;

namespace Ralbebex.Mobile.Ui.Views
{
    public class AddUnplannedStopPage : MlxViewBase
    {
        private const string UnplannedCustomerLabel = "AddStop_UnplannedCustomerTitle";

        public AddUnplannedStopViewModel ViewModel => (AddUnplannedStopViewModel) XViewModel;

        /// <summary>
        /// Read in OnAppearing and BuildStopTypeField; when true the stop-type picker is left out
        /// and the stop type is forced to a customer stop, so it has to be set before the page
        /// first appears.
        /// </summary>
        public bool AddCustomerStop { get; set; }

        /// <summary>
        /// Set once the page has disappeared and never cleared, so every later appearance takes the
        /// refresh-only branch in OnAppearing.
        /// </summary>
        private bool WentElsewhere { get; set; }

        public AddUnplannedStopPage(AddUnplannedStopViewModel viewModel) : base(viewModel)
        {
            Logger.Information("Add stop page construction");
        }

        /// <summary>
        /// Filled by BuildLabelCustomerMap while the customer field is built; GetCustomer reads it,
        /// so it is null until that field exists.
        /// </summary>
        private Dictionary<string, Customer> labelCustomerMap;

        private Xamarin.Forms.View BuildPage()
        {
            return new VerticalStackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    new VerticalStackLayout
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Xamarin.Forms.Thickness(5, 0),
                        Children =
                        {
                            BuildStopTypeField(),
                            CreateMainContent()
                        }
                    },
                    new VerticalStackLayout
                    {
                        VerticalOptions = LayoutOptions.EndAndExpand,
                        Children =
                        {
                            BuildInfoBar(),
                            BuildButtonBar()
                        }
                    }
                }
            };
        }

        protected virtual PageInfoBar BuildInfoBar()
        {
            return new PageInfoBar
            {
                RightLabelPath = "RightInfo"
            };
        }

        /// <summary>
        /// readOnly defaults to true, so with the defaults the two-way bound entry acts as a
        /// display of the bound value; the label's automation id is the entry id plus _Label.
        /// </summary>
        protected Xamarin.Forms.View BuildEntry(string id, string prompt, string textPath, string maxLengthKey = "", bool readOnly = true)
        {
            var text = new RestrictedEntry
            {
                MaxLengthKey = maxLengthKey,
                Keyboard = Xamarin.Forms.Keyboard.Text,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                IsReadOnly = readOnly,
                AutomationId = id
            };

            text.SetBinding(Xamarin.Forms.Entry.TextProperty, textPath, BindingMode.TwoWay);

            return BuildLabelViewLayout(id + "_Label", prompt, text);
        }

        private async void OnAddUnplannedCustomer()
        {
            // BuildUp injects dependencies into the new view model; OnAccept points at
            // SetCustomer, so a customer accepted on the pushed page becomes this page's selected
            // customer.
            var addCustomerVm = Container.BuildUp(new AddCustomerViewModel
            {
                OnAccept = SetCustomer
            });

            // The override supplies the constructor argument named viewModel, so the resolved page
            // uses this instance rather than one the container would create.
            var page = Container.Resolve<AddCustomerPage>(new ParameterOverride("viewModel", addCustomerVm));
            await Navigation.PushAsync(page);
        }

        private View BuildCustomerField()
        {
            // Options come from BuildLabelCustomerMap, evaluated when this menu is built; picking
            // a label sets SelectedCustomer to the mapped customer, or to null for a label not in
            // the map.
            return new FormOptionMenu("AddUnplannedStop_Customer")
            {
                PromptText = "PaymentAdd_SelectCustomer",
                FieldTextPath = nameof(AddUnplannedStopViewModel.SelectedCustomerName),
                ExplicitOption = new MenuOption(Localization.GetString(UnplannedCustomerLabel), OnAddUnplannedCustomer, false)
            }.WithOptions(BuildLabelCustomerMap(), label => ViewModel.SelectedCustomer = GetCustomer(label));
        }

        private List<string> BuildLabelCustomerMap()
        {
            labelCustomerMap = new Dictionary<string, Customer>();

            foreach (var customer in GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve<ICustomerService>().Customers)
            {
                var label = Localization.Format("AddStop_NumberAndName", customer.Number, customer.Name);

                // Labels are number plus name formatted through localisation; when two customers
                // give the same label, the first one seen is kept and later ones cannot be
                // selected.
                if (!labelCustomerMap.ContainsKey(label))
                {
                    labelCustomerMap[label] = customer;
                }
            }

            var labels = labelCustomerMap.Keys.ToList();
            // Case-insensitive ordering, so for example "abc" and "ABD" sort as abc, ABD
            // regardless of letter case.
            labels.Sort((a, b) => string.Compare(a, b, true));
            return labels;
        }

        private Customer GetCustomer(string label)
        {
            if (!labelCustomerMap.ContainsKey(label))
            {
                return null;
            }

            return labelCustomerMap[label];
        }

        public void SetCustomer(Customer customer)
        {
            ViewModel.SelectedCustomer = customer;
        }

        protected override PageButtonBar BuildButtonBar()
        {
            var buttonBar = base.BuildButtonBar();

            if (Config.Is2020Mode)
            {
                // If the scanning service resolves to null, the null-coalescing yields false, so
                // the page treats the device as having no physical scanner and adds the scan
                // button.
                var noPhysicalScanner = !(GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve<IScanningService>()?.HasPhysicalScanner() ?? false);

                if (noPhysicalScanner)
                {
                    // The scan button uses AddJobIsVisible as its visibility path, the same as the
                    // Add Job button, so both show and hide together.
                    buttonBar.AddButton("StopPage_ScanOrder", "Scan.png", async () => await ViewModel.ProcessScan(),
                        nameof(AddUnplannedStopViewModel.AddJobIsVisible));
                }
            }

            buttonBar.AddButton("PageButtonBar_AddJob", "AddJob_Title", "FD_Add.png",
                ViewModel.OnAddJobButtonClicked, nameof(AddUnplannedStopViewModel.AddJobIsVisible));
            buttonBar.AddDoneButton(ViewModel.OnAddStopButtonClicked, nameof(AddUnplannedStopViewModel.DoneIsVisible));
            return buttonBar;
        }

        protected View CreateContentSpacer()
        {
            // Merchandiser mode gets an invisible empty layout in place of the separator; other
            // modes get a separator with 5 units of top margin.
            if (Config.IsMerchandiser)
            {
                return new StackLayout { IsVisible = false };
            }

            var line = (View) Formatter.GetHorizontalSeparator();
            line.Margin = new Xamarin.Forms.Thickness(0, 5, 0, 0);
            return line;
        }

        protected View CreateMainContent()
        {
            // Merchandiser is checked before delivery mode, so if both flags are set the
            // customer-number field wins, and the customer picker layout is used only when neither
            // is set.
            if (Config.IsMerchandiser)
            {
                return BuildCustomerNumberField();
            }

            if (Config.IsDeliveryMode)
            {
                return CreateDeliveryContent();
            }

            return Create2020Content();
        }

        private View CreateDeliveryContent()
        {
            return new ScrollView
            {
                Orientation = ScrollOrientation.Vertical,
                Content = new VerticalStackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Children =
                    {
                        ViewModel.Elements
                    }
                }
            };
        }

        private View Create2020Content()
        {
            return new ScrollView
            {
                Orientation = ScrollOrientation.Vertical,
                Content =
                    new VerticalStackLayout
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Children =
                        {
                            BuildCustomerField(),
                            BuildEntry("AddUnplannedStop_CustomerNumber", "AddStop_CustomerNumber", nameof(AddUnplannedStopViewModel.SelectedCustomerNumber)),
                            BuildEntry("AddUnplannedStop_Street", "AddCustomer_Street", nameof(AddUnplannedStopViewModel.SelectedCustomerStreet)),
                            BuildEntry("AddUnplannedStop_City", "AddCustomer_City", nameof(AddUnplannedStopViewModel.SelectedCustomerCity)),
                            BuildEntry("AddUnplannedStop_State", "AddCustomer_State", nameof(AddUnplannedStopViewModel.SelectedCustomerState)),
                            BuildEntry("AddUnplannedStop_Zip", "AddCustomer_Zip", nameof(AddUnplannedStopViewModel.SelectedCustomerZip))
                        }
                    }
            };
        }

        private View BuildStopTypeField()
        {
            // With AddCustomerStop set, the stop type is fixed in OnAppearing, so the picker is
            // replaced with an empty layout.
            if (!AddCustomerStop)
            {
                return new VerticalStackLayout
                {
                    Children =
                    {
                        new FormOptionMenu("AddUnplannedStop_StopType")
                        {
                            PromptText = "AddStop_ActivityType",
                            FieldTextPath = "StopTypeText"
                        }.WithOptions<StopTypes>(ViewModel.StopTypeList, t => ViewModel.StopType = t),
                        CreateContentSpacer()
                    }
                };
            }
            else
            {
                return CreateEmptyLayout();
            }
        }

        private StackLayout BuildCustomerNumberField()
        {
            var customerNumber = new RestrictedEntry
            {
                MaxLengthKey = "CustomerNumber",
                VerticalOptions = LayoutOptions.Center,
                AutomationId = "AddUnplannedStop_CustomerNumber"
            };

            // A numeric keyboard is requested on every platform except iOS, where the default
            // keyboard stays.
            if (!ExtDevice.iOS)
            {
                customerNumber.Keyboard = Xamarin.Forms.Keyboard.Numeric;
            }

            customerNumber.SetBinding(Xamarin.Forms.Entry.TextProperty, nameof(AddUnplannedStopViewModel.CustomerNumber));

            var stackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    CreateFieldLabel("AddUnplannedStop_CustomerNumber_Label", "AddStop_CustomerNumber"),
                    customerNumber
                }
            };

            // Visibility of the whole label-and-entry row follows the view model's ShowUnplanned.
            stackLayout.SetBinding(IsVisibleProperty, nameof(AddUnplannedStopViewModel.ShowUnplanned));

            return stackLayout;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // After a return from another page the body already exists; the property refresh is
            // delayed 250 ms and marshalled to the main thread, and the rebuild below is skipped.
            if (WentElsewhere)
            {
                GARVEVEX.Foundation.Ui.Core.Utils.Timer.OneShot(250, () => Xamarin.Forms.Device.BeginInvokeOnMainThread(ViewModel.OnPropertiesChanged));
                return;
            }

            // Guards against building the body twice if the page appears again without having
            // disappeared.
            if (Body != null)
            {
                return;
            }

            // Data is loaded before the title and stop type are set and before BuildPage, whose
            // fields and option lists read from the view model.
            ViewModel.LoadData();

            if (AddCustomerStop)
            {
                Title = Config.Is2020Mode ? Localization.GetString("AddStop_AddNew") : Localization.GetString(UnplannedCustomerLabel);

                // Merchandiser configuration selects MerchandiserCustomerStop; every other
                // configuration uses UnplannedCustomerStop.
                ViewModel.StopType = Config.IsMerchandiser
                    ? StopTypes.MerchandiserCustomerStop
                    : StopTypes.UnplannedCustomerStop;
            }
            else
            {
                Title = Localization.GetString("AddStop_DriverActivityTitle");
            }

            Body = BuildPage();
        }

        protected override void OnDisappearing()
        {
            // Marks the page so that the next OnAppearing refreshes instead of rebuilding.
            WentElsewhere = true;
            base.OnDisappearing();
        }
    }
}
