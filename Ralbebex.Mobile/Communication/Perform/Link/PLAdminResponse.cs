/*
 * A PLResponse that carries lists of reference records, such as users, vehicles, routes, workflows
 * and receipt formats. Each list is a settable auto-property with no initializer, so an XML
 * serializer can fill it on read. A list whose element is absent from the document stays null
 * rather than empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Perform.Records;

namespace Ralbebex.Mobile.Communication.Perform.Link
{
    public class PLAdminResponse : PLResponse
    {
        public List<AlertTypeRecord> AlertTypes { get; set; }
        public List<CenterReasonRecord> CenterReasons { get; set; }
        public List<CenterRecord> Centers { get; set; }
        public List<DispositionRecord> Dispositions { get; set; }
        public List<HandheldUserPermissionRecord> HandheldUserPermissions { get; set; }
        public List<PaymentTypeRecord> PaymentTypes { get; set; }
        public List<PreferenceRecord> Preferences { get; set; }
        public List<PurposeCategoryRecord> PurposeCategories { get; set; }
        public List<PurposeRecord> Purposes { get; set; }
        public List<ReceiptFormatRecord> ReceiptFormats { get; set; }
        public List<ReceiptImageRecord> ReceiptImages { get; set; }
        public List<RouteRecord> Routes { get; set; }
        public List<UserRecord> Users { get; set; }
        public List<VehicleClassRecord> VehicleClasses { get; set; }
        public List<VehicleRecord> Vehicles { get; set; }
        public List<WorkflowRecord> Workflows { get; set; }

        /// <summary>
        /// An explicit public parameterless constructor, which XmlSerializer requires in order to
        /// create the object when reading.
        /// </summary>
        public PLAdminResponse()
        {
        }
    }
}
