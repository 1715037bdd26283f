/*
 * Collects a contact's names, email and phone for the selected route stop, checks them, and hands
 * a contact to the callback given to the constructor. ValidateContact trims the fields and returns
 * a localized error message, or null when they are accepted. AcceptContact first looks for a
 * matching contact already on Route.SelectedStop and reuses it; otherwise it builds a new contact
 * with a fresh GUID. In both cases the callback receives a one-element list.
 */
using GARVEVEX.Foundation.Core.Utils;
using System;
using System.Collections.Generic;
using Acr.UserDialogs;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Unity;


namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class AddContactViewModel : MlxViewModel
    {
        protected Action<List<Contact>> AcceptContactAction;

        [Dependency]
        public IRoute Route { get; set; }

        /// <summary>
        /// Contact View Model
        /// </summary>
        /// <param name="acceptAction">Action to be performed after the trip stops has been added</param>
        public AddContactViewModel(Action<List<Contact>> acceptAction)
        {
            AcceptContactAction = acceptAction;
            // All four fields start as empty strings so ValidateContact can call Trim on them.
            FirstName = LastName = Email = PhoneNumber = string.Empty;
        }

        #region Bindable Properties

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public string PhoneNumber { get; set; }

        public void OnPropertiesChanged()
        {
            OnPropertyChanged(nameof(FirstName));
            OnPropertyChanged(nameof(LastName));
            OnPropertyChanged(nameof(Email));
            OnPropertyChanged(nameof(PhoneNumber));
        }
        #endregion
        /// <summary>
        /// Validation for the active contact
        /// </summary>
        public string ValidateContact()
        {
            FirstName = FirstName.Trim();
            LastName = LastName.Trim();
            Email = Email.Trim();
            PhoneNumber = PhoneNumber.Trim();
            // First and last name are required; email and phone may stay empty.
            if (string.IsNullOrEmpty(FirstName) || string.IsNullOrEmpty(LastName))
            {
                // Raised so the view shows the trimmed values along with the error.
                OnPropertiesChanged();
                return Localization.GetString(nameof(Resx.AddContact_NoNameMessage));
            }

            if (StringUtil.Contains32bitChars(FirstName) || StringUtil.Contains32bitChars(LastName) || StringUtil.Contains32bitChars(Email) || StringUtil.Contains32bitChars(PhoneNumber))
            {
                OnPropertiesChanged();
                return Localization.GetString(nameof(Resx.Common_InvalidCharacterWarning));
            }

            return null; // Success - no error
        }

        public void AcceptContact()
        {
            // A match on the selected stop is reused, so accepting the same entry twice does not
            // add a second copy.
            Contact contact = CheckExistingContacts();
            if (contact == null)
            {
                contact = new Contact
                {
                    ContactId = Guid.NewGuid().ToString(),
                    FirstName = FirstName,
                    LastName = LastName,
                    Email = Email,
                    PhoneNumber = PhoneNumber,
                    IsNew = true     // We are adding this application only
                };
                Logger.Information("Added new contact: {0}, {1}, {2}, {3}", FirstName, LastName, Email, PhoneNumber);
            }
            else
            {
                Logger.Information("Using existing contact: {0}, {1}, {2}, {3}", FirstName, LastName, Email, PhoneNumber);
            }

            // The callback is skipped when it is null; otherwise it gets a list holding exactly
            // one contact.
            AcceptContactAction?.Invoke(new List<Contact> { contact });
        }

        /// <summary>
        /// Check to see if contact has already been added to stop
        /// This can occur when user newly adds the contact, double taps Accept button, declines to save then adds existing.
        /// </summary>
        protected Contact CheckExistingContacts()
        {
            // With no selected stop or no contacts, null is returned and AcceptContact builds a
            // new contact.
            if (Route.SelectedStop != null && Route.SelectedStop.HasContacts)
            {
                foreach (Contact c in Route.SelectedStop.Contacts.ContactList)
                {
                    // The first contact in list order that matches all four fields is returned.
                    if (NotChanged(FirstName, c.FirstName) && NotChanged(LastName, c.LastName) && NotChanged(Email, c.Email) && NotChanged(PhoneNumber, c.PhoneNumber))
                    {
                        return c;       // Existing contact found
                    }
                }
            }
            return null;    // No existing contact found
        }

        protected bool NotChanged(string s1, string s2)
        {
            // An empty entered value matches anything; for example an empty Email matches any
            // stored email, and "SMITH" matches "smith" because the comparison ignores case.
            return string.IsNullOrEmpty(s1) || string.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0;
        }
    }
}
