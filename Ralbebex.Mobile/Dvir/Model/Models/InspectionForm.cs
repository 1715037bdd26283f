/*
 * Defines one asset's inspection form, stored in the DVSC_InspectionForm table, and a wrapper that
 * serializes several forms as InspectionForm elements. Zones and properties are kept out of the
 * table and travel in XML. The properties can also round-trip as a JSON string. The asset type is
 * held as an enum, with a string facade for XML. FromXml makes a partial copy tagged with a parent
 * ID.
 */
using GARVEVEX.Foundation.Core.Models;
using SQLite;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Utils;
using GARVEVEX.Foundation.Core.Utils;
using Newtonsoft.Json;

namespace Ralbebex.Mobile.Dvir.Model.Models
{
    [XmlRoot(ElementName = "InspectionForms")]
    public class ListInspectionForms
    {
        [Ignore]
        [XmlElement(ElementName = "InspectionForm")]
        public List<InspectionForm> InspectionForms { get; set; }
    }

    [Table("DVSC_InspectionForm")]
    public class InspectionForm : EntityBase, IComparable
    {

        #region Serialized Properties
        /// <summary>
        /// The getter formats the enum with FormatAssetEnum, so TRUCK is written as "Truck". The
        /// setter converts the text back through EnumUtil.ToEnum, with TRUCK as the fallback.
        /// </summary>
        [XmlAttribute(AttributeName = "AssetType")]
        public string AssetType
        {
            get => AssetKind.FormatAssetEnum();
            set => AssetKind = EnumUtil.ToEnum<ModelEnums.AssetTypeEnum>(value, ModelEnums.AssetTypeEnum.TRUCK);
        }

        [XmlIgnore]
        [Ignore]
        public ModelEnums.AssetTypeEnum AssetKind { get; set; }

        [XmlAttribute(AttributeName = "AssetID")]
        public string AssetId { get; set; }

        [XmlAttribute(AttributeName = "ID")]
        public string FormID { get; set; }

        [XmlAttribute(AttributeName = "AssetKey")]
        public string AssetKey { get; set; }

        [XmlAttribute(AttributeName = "Name")]
        public string AssetName { get; set; }

        [XmlAttribute(AttributeName = "InspectionTStamp")]
        public string InspectionTStamp { get; set; }

        [XmlAttribute("Odometer")]
        public string Odometer { get; set; }

        [XmlAttribute("AssetState")]
        public string AssetState { get; set; }

        /// <summary>
        /// Starts as a wrapper whose Zones list is null, not empty.
        /// </summary>
        [Ignore]
        [XmlElement(ElementName = "Zones")]
        public ListZones ListZones { get; set; } = new ListZones();

        [Ignore]
        [XmlElement(ElementName = "Properties")]
        public InspectionProperties InspectionProperties { get; set; }

        /// <summary>
        /// Null properties read as "". Setting null or "" clears InspectionProperties, so an empty
        /// value round-trips to null. Any other text must be JSON for InspectionProperties, or
        /// Json.NET throws.
        /// </summary>
        [XmlIgnore]
        public string InspectionPropertiesAsJson
        {
            get => this.InspectionProperties == null ? "" : JsonConvert.SerializeObject(this.InspectionProperties);
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    this.InspectionProperties = JsonConvert.DeserializeObject<InspectionProperties>(value);
                } 
                else
                {
                    this.InspectionProperties = null;
                }
            }
        }

        #endregion

        #region Transitory Properties

        [XmlIgnore]
        public bool ActiveAsset { get; set; }

        [XmlIgnore]
        public bool IsTemplate { get; set; }

        [XmlIgnore]
        public int InspectionFormIndex { get; set; }

        [XmlIgnore]
        public string ParentId { get; set; }

        /// <summary>
        /// A query fragment that selects rows whose IsInTransition value is 1.
        /// </summary>
        public static readonly string TransitionFilter = " IsInTransition == 1 ";

        [XmlIgnore]
        public bool IsInTransition { get; set; }
        #endregion

        #region Transitory Methods
        /// <summary>
        /// Copies only the parent ID, asset type, asset ID, zones and form ID. AssetType passes
        /// through its string conversion. ListZones is the same object, not a clone. Other fields
        /// keep their defaults.
        /// </summary>
        public InspectionForm FromXml(InspectionForm form, string parentId)
        {
            return new InspectionForm
            {
                ParentId = parentId,
                AssetType = form.AssetType,
                AssetId = form.AssetId,
                ListZones = form.ListZones,
                FormID = form.FormID
            };
        }
        #endregion
    }
}
