/*
 * Defines two JSON review models that are also stored in tables. ReviewableRecord describes one
 * asset's inspection report. ReviewableInspectionPoint describes each point under review, keyed by
 * PointID and ZoneID. String and list members with null values are left out of the JSON. Enum
 * members go through NullableStringEnumConvertor. JsonIgnore members hold data that is never sent.
 */
using GARVEVEX.Foundation.Core.Models;
using SQLite;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Ralbebex.Mobile.Dvir.Model.Enums;
using GARVEVEX.Foundation.Core.Utils;
using Newtonsoft.Json;

namespace Ralbebex.Mobile.Dvir.Model.Models
{
    [Table("DVSC_ReviewInspectionPoint")]
    public class ReviewableInspectionPoint : EntityBase, IComparable
    {

        #region Serialized Properties
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public String PreviousDriverNotes { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public String DriverNotes { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public String MechanicAction { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public String MechanicNotes { get; set; }

        /// <summary>
        /// An Int64 is never null, so NullValueHandling.Ignore never drops it, and 0 is still
        /// written. The same holds for ZoneID.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Int64 PointID { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public String PointName { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public String PointStatus { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public String PreviousPointStatus { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Int64 ZoneID { get; set; }

        #endregion

        /// <summary>
        /// ParentAsset and CurrentPointStatus stay out of the JSON.
        /// </summary>
        [JsonIgnore]
        public String ParentAsset { get; set; }
        [JsonIgnore]
        public String CurrentPointStatus { get; set; }

    }

    [DebuggerStepThrough]
    [Table("DVSC_ReviewInspectionRecord")]
    public class ReviewableRecord : EntityBase, IComparable
    {
        #region Serialized Properties

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public String AssetKey { get; set; }

        /// <summary>
        /// The converter sits on a non-nullable enum and is applied the same way to InspectionType.
        /// </summary>
        [JsonConverter(typeof(NullableStringEnumConvertor))]    // annotation to take into account nullable enum
        public ModelEnums.AssetState AssetStatus { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public String AssetType { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public String DeviceID { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public String DriverKey { get; set; }

        [JsonConverter(typeof(NullableStringEnumConvertor))]    // annotation to take into account nullable enum
        public ModelEnums.InspectionType InspectionType { get; set; }

        /// <summary>
        /// A DateTime is never null, so default(DateTime) is written when unset. The same holds for
        /// the other DateTime members.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public DateTime InspectionEndTime { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public DateTime InspectionStartTime { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public String LastInspectorRole { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public String LastInspectorName { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public String LastReportedDriver { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public DateTime LastReportedTime { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public String OrgId { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public String ReportID { get; set; }

        /// <summary>
        /// A public field, not a property. A null list is omitted from the JSON.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ReviewableInspectionPoint> ReviewablePoints;

        #endregion

        /// <summary>
        /// Sits next to AssetStatus but is never serialized to JSON.
        /// </summary>
        [JsonIgnore]
        public ModelEnums.AssetState TemporaryAssetStatus { get; set; }


    }
}
