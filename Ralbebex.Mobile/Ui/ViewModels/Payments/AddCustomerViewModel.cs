/*
 * A form model for adding a customer during payment acceptance. The bound properties read and
 * write a single private Customer. ValidateCustomer checks that a name and number are present and
 * looks the number up through CustomerService. AcceptCustomer stores the customer, leaves the page
 * and hands the customer to the OnAccept callback. When the number already exists, validation
 * returns false but offers a yes/no dialog, and choosing it accepts the stored customer instead.
 */
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Routing.Interfaces;
using System;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Core;
using Ralbebex.Mobile.Ui.Interfaces;
using Unity;

namespace Ralbebex.Mobile.Ui.ViewModels.Payments
{
    public class AddCustomerViewModel : MlxViewModel
    {
        /// <summary>
        /// The customer service during payment acceptance.
        /// </summary>
        [Dependency]
        public ICustomerService CustomerService { get; set; }

        /// <summary>
        /// The customer to be added.
        /// </summary>
        private Customer _customer = new Customer();

        /// <summary>
        /// Every bound property reads and writes straight through to _customer, so replacing
        /// _customer changes what they all return without raising any change notification.
        /// </summary>
        public string Name { 
            get => _customer.Name;
            set
            {
                _customer.Name = value;
                OnPropertyChanged("Name");
            }
        }

        public string Number
        {
            get => _customer.Number;
            set
            {
                _customer.Number = value;
                OnPropertyChanged("Number");
            }
        }

        public string Street
        {
            get => _customer.Street;
            set
            {
                _customer.Street = value;
                OnPropertyChanged("Street");
            }
        }

        public string City
        {
            get => _customer.City;
            set
            {
                _customer.City = value;
                OnPropertyChanged("City");
            }
        }

        public string State
        {
            get => _customer.State;
            set
            {
                _customer.State = value;
                OnPropertyChanged("State");
            }
        }

        public string Zip
        {
            get => _customer.Zip;
            set
            {
                _customer.Zip = value;
                OnPropertyChanged("Zip");
            }
        }

        public string Country
        {
            get => _customer.Country;
            set
            {
                _customer.Country = value;
                OnPropertyChanged("Country");
            }
        }

        /// <summary>
        /// Callback for when the customer was successfully accepted
        /// </summary>
        public Action<Customer> OnAccept;

        /// <summary>
        /// Validates the customer.
        /// </summary>
        internal bool ValidateCustomer()
        {
            // Stays false unless the final else branch is reached, so a duplicate number also
            // returns false even though its dialog may still accept a customer.
            bool successfullyValidated = false;

            string errorMessage = null;
            Customer existingCust = null;
            // Checks run in order and the first failure wins; the lookup by number only happens
            // once both name and number are non-empty.
            if (string.IsNullOrEmpty(Name))
                errorMessage = Localization.GetString("AddCustomer_NameRequired");
            else if (string.IsNullOrEmpty(Number))
                errorMessage = Localization.GetString("AddCustomer_NumberRequired");
            else if ((existingCust = CustomerService.GetCustomer(_customer.Number)) != null)
            {

                // The duplicate case sets no errorMessage, so only this dialog appears; its OK
                // handler discards the typed fields by swapping in the stored customer and then
                // accepts it.
                YesNoDialog dialog = new YesNoDialog();
                dialog.Message = "AddCustomer_UseCustomerPrompt";
                dialog.Title = Localization.Format("AddCustomer_CustomerAlreadyExists", Number);

                dialog.OnOk = () =>
                {
                    _customer = existingCust;
                    AcceptCustomer();
                };

                dialog.Show();
            }
            else
            {
                successfullyValidated = true;
            }

            // Only the missing-name or missing-number cases reach this error dialog.
            if (!successfullyValidated && !string.IsNullOrEmpty(errorMessage))
            {
                new ErrorDialog { RawMessage = errorMessage}.Show();
            }
            

            return successfullyValidated;
        }

        /// <summary>
        /// Accepts the customer and goes back to the invoice.
        /// </summary>
        internal async void AcceptCustomer()
        {
            // On the duplicate-number path this passes the customer returned by GetCustomer rather
            // than the one built from the form.
            CustomerService.AddCustomer(_customer);
            
            await Navigation.PopAsync();

            // Runs only after the page has been popped, and receives whichever customer _customer
            // holds at that moment.
            OnAccept?.Invoke(_customer);
        }

    }
}
