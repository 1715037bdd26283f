/*
 * Holds one customer contact with its address, phone and email pairs, purpose lists and a location
 * barcode, synced with the server in XML, stored in SQLite and exported as CSV or a receipt
 * dictionary. The three integer ids and the last-signed time are columns that reach XML only
 * through string mirrors, which omit zeros and invalid dates. Both the CSV and receipt outputs
 * blank the password slot while keeping its position. The receipt map drops several fields that
 * the CSV includes.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// ContactRecord model object.
    /// </summary>
    [XmlType(TypeName = "Contact")]
    public class ContactRecord : EMobileRecord
    {


        public const string tableName = "ContactRecord";

        [XmlIgnore]
        public int contactId { get; set; }

        /// <summary>
        /// Round trip: a contactId of 0 serializes to no element, and a missing, empty or
        /// non-numeric ContactId deserializes to 0.
        /// </summary>
        [SQLite.Ignore]
        [XmlElement("ContactId")]
        public string contactIdAsStr
        {
            get { return ToIntXmlStr(contactId); }
            set { contactId = FromIntXmlStr(value); }
        }

        [XmlIgnore]
        public int customerAddressId { get; set; }

        [SQLite.Ignore]
        [XmlElement("CustomerAddressId")]
        public string customerAddressIdAsStr
        {
            get { return ToIntXmlStr(customerAddressId); }
            set { customerAddressId = FromIntXmlStr(value); }
        }

        [XmlElement("FirstName")]
        public string firstName { get; set; }

        [XmlElement("MiddleInitial")]
        public string middleInitial { get; set; }

        [XmlElement("LastName")]
        public string lastName { get; set; }

        /// <summary>
        /// customerId and customerAddressId are separate keys. An unparsable value in either reads
        /// as 0, which is also what an absent element gives.
        /// </summary>
        [XmlIgnore]
        public int customerId { get; set; }

        [SQLite.Ignore]
        [XmlElement("CustomerId")]
        public string customerIdAsStr
        {
            get { return ToIntXmlStr(customerId); }
            set { customerId = FromIntXmlStr(value); }
        }

        /// <summary>
        /// customerNumber and customerName are text kept beside customerId, and nothing in this
        /// class checks them against each other.
        /// </summary>
        [XmlElement("CustomerNumber")]
        public string customerNumber { get; set; }

        [XmlElement("CustomerName")]
        public string customerName { get; set; }

        [XmlElement("AddressLine1")]
        public string addressLine1 { get; set; }

        [XmlElement("AddressLine2")]
        public string addressLine2 { get; set; }

        [XmlElement("AddressLine3")]
        public string addressLine3 { get; set; }

        [XmlElement("City")]
        public string city { get; set; }

        [XmlElement("State")]
        public string state { get; set; }

        [XmlElement("ZipCode")]
        public string zipCode { get; set; }

        [XmlElement("Country")]
        public string country { get; set; }

        /// <summary>
        /// Numbers and their type labels are free text in pairs, and only the numbers reach the
        /// receipt dictionary.
        /// </summary>
        [XmlElement("PhoneNumber1")]
        public string phoneNumber1 { get; set; }

        [XmlElement("PhoneNumberType1")]
        public string phoneNumberType1 { get; set; }

        [XmlElement("PhoneNumber2")]
        public string phoneNumber2 { get; set; }

        [XmlElement("PhoneNumberType2")]
        public string phoneNumberType2 { get; set; }

        [XmlElement("EmailAddress1")]
        public string emailAddress1 { get; set; }

        [XmlElement("EmailAddressType1")]
        public string emailAddressType1 { get; set; }

        [XmlElement("EmailAddress2")]
        public string emailAddress2 { get; set; }

        [XmlElement("EmailAddressType2")]
        public string emailAddressType2 { get; set; }

        [XmlElement("Location")]
        public string location { get; set; }

        [XmlIgnore]
        public DateTime lastSignedDateTime { get; set; }

        /// <summary>
        /// Written as UTC text and read back as local time. An unparsable string yields
        /// DateTime.MinValue, which TryParse sets on failure, and a null element leaves the
        /// DateTimeUtil minimum.
        /// </summary>
        [SQLite.Ignore]
        [XmlElement("LastSignedDateTime")]
        public string lastSignedDateTimeUtc
        {
            get { return ToUtcStr(lastSignedDateTime); }
            set { lastSignedDateTime = ToLocalTime(value); }
        }

        /// <summary>
        /// Synced and stored like any other text field; left blank in the CSV dump and the
        /// receipt dictionary.
        /// </summary>
        [XmlElement("Password")]
        public string password { get; set; }

        /// <summary>
        /// These id lists are kept as single strings; the shown code neither splits nor validates
        /// them.
        /// </summary>
        [XmlElement("PurposeCategoryIds")]
        public string purposeCategoryIds { get; set; }

        [XmlElement("AlternateCustomers")]
        public string alternateCustomers { get; set; }

        /// <summary>
        /// Stored as a byte flag and sent as its number. The CSV header calls this column
        /// PrintReceiptFlag.
        /// </summary>
        [XmlElement("PrintReceiptFl")]
        public byte printReceiptFl { get; set; }

        [XmlElement("RestrictedPurposeIds")]
        public string restrictedPurposeIds { get; set; }

        /// <summary>
        /// Goes to CSV under the header LocationBarcodeNumber, but has no receipt key.
        /// </summary>
        [XmlElement("LocationBarcode")]
        public string locationBarcode { get; set; }

        // Remap existing generated "contactId" to be the foreign key used to
        // reference the record for POD and other database update operations.
        [XmlIgnore]
        public int guid { get => contactId; set => contactId = value; }
        /// <summary>
        /// Returns contactId, the same value read and written through guid. It is 0 on a new
        /// instance until an id is set or read from XML.
        /// </summary>
        public override int GetGuid() { return contactId; }

        public override string GetTableName() { return tableName; }

        /// <summary>
        /// There are 33 names, matching the 33 appends in GetCsvData, and the two counts must stay
        /// equal. The print flag and barcode names differ from their XML element names.
        /// </summary>
        public override string GetCsvHeader()
        {
            return
                "SyncStatus," +
                "Luid," +
                "ContactId," +
                "CustomerAddressId," +
                "FirstName," +
                "MiddleInitial," +
                "LastName," +
                "CustomerId," +
                "CustomerNumber," +
                "CustomerName," +
                "AddressLine1," +
                "AddressLine2," +
                "AddressLine3," +
                "City," +
                "State," +
                "ZipCode," +
                "Country," +
                "PhoneNumber1," +
                "PhoneNumberType1," +
                "PhoneNumber2," +
                "PhoneNumberType2," +
                "EmailAddress1," +
                "EmailAddressType1," +
                "EmailAddress2," +
                "EmailAddressType2," +
                "Location," +
                "LastSignedDateTime," +
                "Password," +
                "PurposeCategoryIds," +
                "AlternateCustomers," +
                "PrintReceiptFlag," +
                "RestrictedPurposeIds," +
                "LocationBarcodeNumber," +
                "";
        }
        public override string GetCsvData()
        {
            var sb = new CsvStringBuilder();
            sb.Append(GetSyncStatusString(syncStatus));
            sb.Append(luid);
            sb.Append(contactId);
            sb.Append(customerAddressId);
            sb.Append(firstName);
            sb.Append(middleInitial);
            sb.Append(lastName);
            sb.Append(customerId);
            sb.Append(customerNumber);
            sb.Append(customerName);
            sb.Append(addressLine1);
            sb.Append(addressLine2);
            sb.Append(addressLine3);
            sb.Append(city);
            sb.Append(state);
            sb.Append(zipCode);
            sb.Append(country);
            sb.Append(phoneNumber1);
            sb.Append(phoneNumberType1);
            sb.Append(phoneNumber2);
            sb.Append(phoneNumberType2);
            sb.Append(emailAddress1);
            sb.Append(emailAddressType1);
            sb.Append(emailAddress2);
            sb.Append(emailAddressType2);
            sb.Append(location);
            sb.Append(lastSignedDateTime);
            // Fills the Password column with an empty value, so the columns after it stay aligned
            // while the stored password is not written to the CSV.
            sb.Append(string.Empty);
            sb.Append(purposeCategoryIds);
            sb.Append(alternateCustomers);
            sb.Append(printReceiptFl);
            sb.Append(restrictedPurposeIds);
            sb.Append(locationBarcode);

            return sb.ToString();
        }

        /// <summary>
        /// Includes luid alongside contactId. It omits the phone and email type labels and
        /// locationBarcode, and maps the password key to an empty string rather than the stored
        /// value.
        /// </summary>
        public override Dictionary<string, object> GetJsonDictionaryForReceipt()
        {
            return new Dictionary<string, object>() {
                // See ReceiptXMLMap.json
                { "59", luid },
                { "58", contactId },
                { "71", customerAddressId },
                { "97", firstName },
                { "122", middleInitial },
                { "108", lastName },
                { "72", customerId },
                { "74", customerNumber },
                { "73", customerName },
                { "11", addressLine1 },
                { "12", addressLine2 },
                { "13", addressLine3 },
                { "51", city },
                { "231", state },
                { "258", zipCode },
                { "63", country },
                { "174", phoneNumber1 },
                { "175", phoneNumber2 },
                { "83", emailAddress1 },
                { "84", emailAddress2 },
                { "116", location },
                { "110", lastSignedDateTime },
                { "162", string.Empty },
                { "182", purposeCategoryIds },
                { "26", alternateCustomers },
                { "178", printReceiptFl },
                { "194", restrictedPurposeIds },
            };
        }
    }
}
