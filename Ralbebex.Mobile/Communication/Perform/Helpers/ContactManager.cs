/*
 * Creates and finds contact records in the in-memory ContactRecord store and links them to
 * customers and stops. A signee is first matched by first and last name against contacts at the
 * stop's customer address, using the customer ID that CustomerMap gives for that address. When
 * there is no customer ID, the stop's existing contact, looked up by LUID, decides what happens.
 * The signee then fills in a nameless stub, reuses a contact with the same names, takes that
 * contact's customer fields, or gets an UNKNOWN customer number. Stops are matched to customers by
 * customer number and then get either the contact ID or the LUID. New records go through the
 * store's UpsertRecord, and callers get back the record or its LUID.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication.Perform.Sync;
using System;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    class ContactManager
    {
        /// <summary>
        /// Shared by all the static methods; log lines are tagged "ContactManager".
        /// </summary>
        static private ILoggerService Logger { get; } = new T2020LoggerProxy("ContactManager");

        /// <summary>
        /// Builds the contact from the IContact, with lastSignedDateTime set to the current local
        /// time. It assigns both IDs before the insert so that the stored record carries them, then
        /// returns the record's LUID.
        /// </summary>
        public static int CreateContactForCustomer(IContact contact, int customerId, int customerAddressId)
        {
            ContactRecord cr = CreateContactRecord(contact);
            cr.customerAddressId = customerAddressId;
            cr.customerId = customerId;
            return UpsertRecord(cr);
        }

        public static int CreateCustomer(Customer customer, IContact contact)
        {
            // A null argument returns 0 and leaves the store untouched.
            if (customer == null || contact == null)
            {
                return 0;
            }
            // The customer's name, number and address fields are laid over a contact built from
            // the IContact, so one record holds both.
            var cr = CreateContactRecord(contact);
            cr.customerName = customer.Name;
            cr.customerNumber = customer.Number;
            cr.addressLine1 = customer.Street;
            cr.city = customer.City;
            cr.state = customer.State;
            cr.zipCode = customer.Zip;
            cr.country = customer.Country;
            return UpsertRecord(cr);
        }

        public static ContactRecord CreateOrGetNewContactFromSignee(ScheduleEntryRecord stopRec, IContact contact, int scheduleId)
        {
            var recStore = GetContactStore();
            int customerId = 0;
            // A zero address ID skips the name search, leaves customerId at 0 and sends the signee
            // down the LUID branch below.
            int customerAddrId = stopRec.customerAddressId;
            if (customerAddrId != 0)
            {
                // This gives 0 when no indexed contact has this address. The loop then only
                // matches records whose customerId is also 0, and a miss falls through to the LUID
                // branch.
                customerId = CustomerMap.GetIdForAddressId(customerAddrId);
                // Look for existing contact matching the first/last name with matching addrID
                foreach (ContactRecord cr in recStore)
                {
                    // Names are compared case-insensitively with the invariant culture, so "ann
                    // SMITH" matches "Ann Smith", and two null names are equal. The first match is
                    // returned without another upsert.
                    if (cr.customerId == customerId && cr.customerAddressId == customerAddrId
                        && AreEqualIgnoreCase(cr.firstName, contact.FirstName) && AreEqualIgnoreCase(cr.lastName, contact.LastName))
                    {
                        Logger.Debug($"Found existing contact for address ID {customerAddrId}");
                        return cr;
                    }
                }
            }

            // Passing false leaves lastSignedDateTime unset on the signee record.
            var newContact = CreateContactRecord(contact, false);

            if (customerId != 0)
            {
                // We have a match for the customer address
                newContact.customerId = customerId;
                newContact.customerAddressId = customerAddrId;
            }
            else
            {
                // With no customer found for the address, the contact already on the stop, found
                // by its LUID, decides how the signee is stored.
                int contactLuid = stopRec.contactId_LUID;
                ContactRecord oldCont = recStore.GetRecordByLuid(contactLuid);
                if (oldCont != null)
                {
                    // The stub check comes before the name comparison, so a contact with no names
                    // is filled in rather than compared. In both reuse branches newContact becomes
                    // oldCont, so the upsert below writes the existing record instead of adding
                    // one.
                    if (string.IsNullOrEmpty(oldCont.firstName) && string.IsNullOrEmpty(oldCont.lastName))
                    {
                        // Contact was a stub with no name; update its name and use it
                        oldCont.firstName = contact.FirstName;
                        oldCont.lastName = contact.LastName;
                        newContact = oldCont;
                        Logger.Debug($"Update names of existing contact LUID {contactLuid}");
                    }
                    else if (AreEqualIgnoreCase(oldCont.firstName, contact.FirstName) && AreEqualIgnoreCase(oldCont.lastName, contact.LastName))
                    {
                        // Same customer; use the "old" contact instead of the new one
                        newContact = oldCont;
                        Logger.Debug($"Using existing contact LUID {contactLuid}");
                    }
                    else
                    {
                        // Copy shipper address for old contact to new contact
                        CopyCustomerData(oldCont, newContact);
                        Logger.Debug($"Copied customer data from contact LUID {contactLuid}");
                    }
                }
                else
                {
                    // This will ensure that this contact doesn't match any other customers
                    BuildUnknownCustomerNumber(newContact, scheduleId);
                }
            }

            // Add the new signee to the memTable
            recStore.UpsertRecord(newContact, EDBRecordStatus.UpdateOrNew(newContact));
            // The caller gets the record that was just upserted. It may be an existing contact
            // changed in place, which is why its status comes from EDBRecordStatus.UpdateOrNew
            // rather than a fixed New.
            return newContact;
        }

        /// <summary>
        /// Only the customer number, name and address fields are copied. The target's names, email,
        /// phone and IDs stay as they were.
        /// </summary>
        static protected void CopyCustomerData(ContactRecord from, ContactRecord to)
        {
            to.customerNumber   = from.customerNumber;
            to.customerName     = from.customerName;
            to.addressLine1     = from.addressLine1;
            to.city             = from.city;
            to.state            = from.state;
            to.zipCode          = from.zipCode;
            to.country          = from.country;
        }

        /// <summary>
        /// The number joins scheduleId with the current local time as formatted by
        /// DateTimeUtil.ToString. For schedule 42 it starts "UNKNOWN_42_". The same string becomes
        /// both customerName and customerNumber, and the event is logged as an error.
        /// </summary>
        static protected void BuildUnknownCustomerNumber(ContactRecord cr, int scheduleId)
        {
            var unknownNumber = $"UNKNOWN_{scheduleId}_{DateTimeUtil.ToString(DateTime.Now)}";
            cr.customerName = cr.customerNumber = unknownNumber;
            Logger.Error($"Created contact '{unknownNumber}' because customer data could not be found");
        }

        /// <summary>
        /// The stop is linked by contactId when that is non-zero, and otherwise by the contact's
        /// luid. The customer address ID is copied in both cases.
        /// </summary>
        public static void AddContactToStop( ScheduleEntryRecord stopRec, CustomerElement cust )
        {
            ContactRecord cr = GetOrCreateCustomer( cust );
            if (cr.contactId != 0)
            {
                Logger.Debug($"Assigning contact ID {cr.contactId} to stop LUID {stopRec.luid}");
                stopRec.contactId = cr.contactId;
            }
            else
            {
                Logger.Debug($"Assigning contact LUID {cr.luid} to stop LUID {stopRec.luid}");
                stopRec.contactId_LUID = cr.luid;
            }
            stopRec.customerAddressId = cr.customerAddressId;
        }

        /// <summary>
        /// Scans the store linearly and returns the first record whose customerNumber matches
        /// cust.Number case-insensitively. If none matches, it inserts a new record built from
        /// cust's number, name and address fields with status New.
        /// </summary>
        static protected ContactRecord GetOrCreateCustomer( CustomerElement cust )
        {
            var contStore = MemTableStore.getRecordStore<ContactRecord>();
            foreach( ContactRecord cr in contStore )
            {
                if( AreEqualIgnoreCase( cr.customerNumber, cust.Number ) )
                {
                    return cr;
                }
            }

            ContactRecord contRec = new ContactRecord
            {
                customerNumber = cust.Number,
                customerName = cust.Name,
                addressLine1 = cust.Address,
                city = cust.City,
                state = cust.State,
                zipCode = cust.PCode,
                country = cust.Country,
            };
            Logger.Debug($"Adding new customer -- number: '{cust.Number}'  luid: {contRec.luid}");
            contStore.UpsertRecord( contRec, EMobileDbStatusType.New );
            return contRec;
        }

        /// <summary>
        /// Uses the invariant culture and ignores case. Two nulls are equal, and null never equals
        /// a non-null string.
        /// </summary>
        static private bool AreEqualIgnoreCase(string a, string b)
        {
            return String.Equals(a, b, StringComparison.InvariantCultureIgnoreCase);
        }

        static private RecordStore<ContactRecord> GetContactStore()
        {
            return MemTableStore.getRecordStore<ContactRecord>();
        }

        /// <summary>
        /// Both names are copied as given. Email and phone go into slot 1 with type "1", and only
        /// when they are non-empty. The record is returned without being stored.
        /// </summary>
        public static ContactRecord CreateContactRecord(IContact contact, bool setLastSignedTime = true)
        {
            var cr = new ContactRecord
            {
                firstName = contact.FirstName,
                lastName  = contact.LastName
            };

            if (!string.IsNullOrEmpty(contact.Email))
            {
                cr.emailAddress1 = contact.Email;
                cr.emailAddressType1 = "1";
            }
            if (!string.IsNullOrEmpty(contact.PhoneNumber))
            {
                cr.phoneNumber1 = contact.PhoneNumber;
                cr.phoneNumberType1 = "1";
            }

            if (setLastSignedTime)
            {
                cr.lastSignedDateTime = DateTime.Now;
            }

            return cr;
        }

        /// <summary>
        /// Always inserts with status New, then returns the LUID read back from the record through
        /// GetLuid.
        /// </summary>
        private static int UpsertRecord(ContactRecord cr)
        {
            var recStore = GetContactStore();
            recStore.UpsertRecord(cr, EMobileDbStatusType.New);
            return cr.GetLuid();
        }
    }
}
