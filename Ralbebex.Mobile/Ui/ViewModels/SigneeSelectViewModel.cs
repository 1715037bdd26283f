/*
 * Lets the user pick the person who signs, either for the selected stop or for an ad hoc payment
 * when no stop is selected. LoadData fills SigneeSelections from one of those two sources, and
 * AcceptSelections saves the first chosen contact before finishing the flow. For an ad hoc
 * payment, finishing records and sends the payment; for a stop, it completes the stop. AddContact
 * opens a page for entering a new contact, and that page calls back into AcceptSelections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Models.Payments;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Views;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Extensions;
using Xamarin.Forms;
using Unity;
using Unity.Resolution;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class SigneeSelectViewModel : MlxViewModel
    {
        /// <summary>
        /// LoadData assigns a new list on each call rather than clearing this one.
        /// </summary>
        public List<Contact> SigneeSelections;
        private AdHocPayment _adHocPayment;
        

        /// <summary>
        /// Maximum number of contacts that can be selected
        /// </summary>
        public int MaxSelectionCount => 1;
        
        /// <summary>
        /// These are filled by Unity property injection; LoadData and SaveSigneeSelection read
        /// Route without a null check.
        /// </summary>
        [Unity.DependencyAttribute]
        public IRoute Route { get; set; }
        [Unity.DependencyAttribute]
        public IDatabaseService DbService { get; set; }
        [Unity.DependencyAttribute]
        public IRoutingService Routing { get; set; }
        [Unity.DependencyAttribute]
        public IFieldDataUiService FieldDataService { get; set; }

        #region scan complete processing

        public void ScanCompleted(object sender, EventArgs e)
        {
            if (sender is Entry textbox && !string.IsNullOrEmpty(textbox.Text))
            {
                string scanResult = textbox.Text;
            }
        }

        #endregion scan complete processing
        public SigneeSelectViewModel(AdHocPayment adHocPayment)
        {
            _adHocPayment = adHocPayment;
        }

        public void LoadData()
        {
            SigneeSelections = new List<Contact>();
            // A selected stop takes priority over the ad hoc payment, so contacts come from only
            // one source.
            if (Route.SelectedStop != null)
            {
                //Current Stop
                if(Route.SelectedStop.HasContacts)
                {
                    // ContactList is null-checked even after HasContacts; in either case the list
                    // simply stays empty.
                    var contacts = Route.SelectedStop.Contacts.ContactList;
                    if (contacts != null)
                    {
                        foreach (var contact in contacts)
                        {
                            SigneeSelections.Add(contact);
                        }
                    }
                }
            }
            else if (_adHocPayment != null)
            {
                //Ad Hoc
                _adHocPayment.Customer?.Contacts?.ForEach(c => {
                    SigneeSelections.Add(c);
                });
            }
            else
            {
                Logger.Error("No contacts for stop " + Route.SelectedStop.StopId);
            }
        }

        /// <summary>
        /// This is async void, so an exception from the awaited send is not returned to the caller.
        /// AddContact passes this method as the accept action.
        /// </summary>
        public async void AcceptSelections(List<Contact> contacts)
        {
            // The signee is stored first, so both the payment path and the stop-completion path
            // see the chosen contact.
            SaveSigneeSelection(contacts);
            if(_adHocPayment != null)
            {
                // The payment is stored, the server message is awaited, and only then does
                // navigation return to StopListPage.
                Container.Resolve<IAdHocPaymentService>().AddAdHocPayment(_adHocPayment);
                
                //Below command handles notifying the server when we are done if we don't want to collect payment
                await Container.Resolve<IRoutingService>().SendAdHocPaymentMessage(_adHocPayment);

                Navigation.ReturnToPage<StopListPage>(false);
            }
            else
            {
                // Without an ad hoc payment, the selected stop goes to StopUtil.Complete2020Stop,
                // and no navigation happens here.
                Container.Resolve<StopUtil>().Complete2020Stop(Route.SelectedStop, null);
            }
        }

        public void SaveSigneeSelection(List<Contact> contacts)
        {
            // Only the first contact counts; an empty list just logs a warning and changes
            // nothing.
            if (contacts.Count > 0)
            {
                Contact contact = contacts[0];
                var stop = Route.SelectedStop;
                // A contact created in this flow is also persisted: as copies on stops at the same
                // location, or on the payment's customer.
                if (contact.IsNew)
                {
                    if (stop != null)
                    {
                        //Current Stops
                        Route.ServicedTrip.Stops.Where(s => IsSameLocation(s, stop))
                            .ForEach(s => {
                                // Each matching stop, including the selected stop itself, gets a
                                // contact built by CloneContact from that stop's Id and is saved.
                                // Example: the selected stop has key "A" and the trip's stops have
                                // keys A, A and B; the first two are each updated and saved once.
                                Contact newContact = contact.CloneContact(s.Id);
                                // A stop with no contact collection gets a new one first, so Add
                                // does not hit null.
                                s.Contacts = s.Contacts ?? new Contacts();
                                s.Contacts.Add(newContact);
                                Routing.SaveStop(s);
                            });
                    }
                    else if(_adHocPayment != null)
                    {
                        //Ad Hoc
                        contact.OwnerId = _adHocPayment.Customer.Id;
                        // The payment always has its customer here; one with no contact list yet
                        // gets an empty list first so Add does not hit null.
                        _adHocPayment.Customer.Contacts = _adHocPayment.Customer.Contacts ?? new List<Contact>();
                        _adHocPayment.Customer.Contacts.Add(contact);
                        Container.Resolve<ICustomerService>().UpdateCustomer(_adHocPayment.Customer);
                    }
                }

                // The chosen contact, new or existing, is attached to the payment when there is
                // one; otherwise it is wrapped in a Signee on the selected stop.
                if(_adHocPayment != null)
                {
                    _adHocPayment.Contact = contact;
                }
                else if(stop != null)
                {
                    Route.SelectedStop.Signee = new Signee(contact);
                }

                Logger.Information(string.Format("Contact confirmed: {0},{1},{2},{3}", contact.FirstName, contact.LastName, contact.Email, contact.PhoneNumber));
            }
            else
            {
                Logger.Warning("No signee selected for stop " + Route.SelectedStop?.StopId);
            }
        }

        /// <summary>
        /// When s1 has a LocationKey, it alone decides; CustomerNumber is compared only if that key
        /// is null. Example: s1 has key null and customer 100, and s2 has customer 100, so the
        /// result is true. With both values null on s1, the result is false.
        /// </summary>
        protected bool IsSameLocation(Stop s1, Stop s2)
        {
            if (s1?.LocationKey != null)
                return s1.LocationKey == s2?.LocationKey;
            if (s1?.CustomerNumber != null)
                return s1.CustomerNumber == s2?.CustomerNumber;
            return false;
        }

        public void AddContact()
        {
            // The parameter override names must match the constructor parameter names of
            // AddContactViewModel and AddContactPage, or Unity will not use the supplied values.
            var vm = Container.Resolve<AddContactViewModel>(new ParameterOverride("acceptAction", new Action<List<Contact>>(AcceptSelections)));
            var page = Container.Resolve<AddContactPage>(new ParameterOverride("viewModel", vm));
            if (page != null)
            {
                // The push is posted to the main thread, so AddContact returns before the page
                // appears.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PushAsync(page);
                });
            }
        }
    }

}
