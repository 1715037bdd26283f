/*
 * Sync query parameters carried inside PLRequest. None of them has XmlAttribute, so XmlSerializer
 * writes each as a child element. IsReconcileSync is a byte rather than a bool, and ByteUtil's
 * ToByte and ToBool can convert it, with any non-zero value reading as true.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Perform.Link
{
    public class SearchParams
    {
        public string   ClientId { get; set;}
        public string   SyncType { get; set;}
        public string   CenterNumber { get; set;}
        public string   DeviceSerialNumber { get; set;}
        public string   WGlnDeviceId { get; set; }
        public string   PerformVersion { get; set; }
        public int      LocaleId { get; set; }
        public string   RouteNumbers { get; set; }
        public string   VehicleId { get; set; }
        public string   TripDate { get; set; }
        public string   HandheldRole { get; set; }
        public string   BuildNumber { get; set; }
        public string   DeviceType { get; set; }
        public int      ScheduleId { get; set; }
        public byte     IsReconcileSync { get; set; }
    }
}
