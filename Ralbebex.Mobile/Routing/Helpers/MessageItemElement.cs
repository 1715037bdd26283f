/*
 * Carries one item as an XML element, mostly as attributes, and fills it from an Item. Typed
 * values such as Mode, Pcs, ActualPcs, LoadedOnCart and ServicedOnPallet are marked XmlIgnore and
 * serialized through string proxy properties. Those proxies return null for a missing or false
 * value, so XmlSerializer leaves the attribute out.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Models.Payments;

namespace Ralbebex.Mobile.Routing.Helpers
{
    public class MessageItemElement
    {
        public const string ACTION_ADD = "Add";
        //attributes
        [XmlAttribute]
        public string Action { get; set; }

        [XmlAttribute]
        public string Key { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// IsEmpty is a plain bool attribute, so unlike the proxied flags it is written on every
        /// element, as true or false.
        /// </summary>
        [XmlAttribute]
        public Boolean IsEmpty { get; set; }

        [XmlAttribute]
        public string Status { get; set; }

        [XmlAttribute]
        public string ReasonId { get; set; }

        [XmlAttribute("Id")]
        public string ItemId { get; set; }

        [XmlAttribute]
        public string PalletId { get; set; }

        [XmlAttribute]
        public string Desc { get; set; }

        [XmlAttribute]
        public string Comment { get; set; }

        [XmlAttribute]
        public string ProductKey { get; set; }

        [XmlAttribute("Mode")]
        public string ModeXml
        {
            get { return Mode.ToXmlString(); }
            // ServiceMode.None is passed to Parse as the fallback value for the attribute text.
            set { Mode = value.Parse(Messages.ServiceMode.None); }
        }

        [XmlIgnore]
        public ServiceMode Mode { get; set; }

        [XmlElement("GS1Barcodes")]
        public List<GS1BarcodeElement> GS1Barcodes { get; set; }

        [XmlAttribute]
        public string TStamp { get; set; }

        [XmlAttribute]
        public string PurposeId { get; set; }

        [XmlIgnore]
        public int? Pcs { get; set; }
        
        [XmlAttribute("Pcs")]
        public string PcsStr
        {
            // A null Pcs returns null so the attribute is omitted; a value of 5 is written as "5".
            get { return Pcs == null ? null : Pcs.ToString(); }
            set { Pcs = value.ToNullableInt(); }
        }

        [XmlIgnore]
        public int? ActualPcs { get; set; }

        [XmlAttribute("ActualPcs")]
        public string ActualPcsStr
        {
            get { return ActualPcs == null ? null : ActualPcs.ToString(); }
            set { ActualPcs = value.ToNullableInt(); }
        }

        [XmlIgnore]
        public Boolean LoadedOnCart { get; set; }

        [XmlAttribute("LoadedOnCart")]
        public string LoadedOnCartStr
        {
            get { return LoadedOnCart.BoolToXmlTrueOrNull(); }
            set { LoadedOnCart = value.ToBool(); }
        }

        [XmlIgnore]
        public Boolean ServicedOnPallet { get; set; }

        [XmlAttribute("ServicedOnPallet")]
        public string ServicedOnPalletXml
        {
            // The flag is written as "1" when true and omitted when false; reading it goes through
            // ToBool.
            get { return ServicedOnPallet ? "1" : null; }
            set { ServicedOnPallet = value.ToBool(); }
        }

        [XmlElement("Adjustment")]
        public List<AdjustmentElement> Adjustments { get; set; }

        [XmlElement]
        public ItemPartialCredit PartialCredit { get; set; }

        //properties
        public bool HasAdjustments => Adjustments != null && Adjustments.Count > 0;

        public Boolean IsAdded
        {
            // This is an exact, case-sensitive match against "Add".
            get { return Action == ACTION_ADD; }
        }

        /// <summary>
        /// Copies the identity, text and purpose fields from item; Action is only ever set, never
        /// cleared, so an element reused for an item that was not added keeps an earlier "Add".
        /// </summary>
        public void Initialize(Item item)
        {
            this.Name = item.ItemName;
            this.ProductKey = item.ProductKey;
            this.Comment = item.Comment;
            this.Desc = item.Desc;
            this.Key = item.ItemKey;
            this.ItemId = item.ItemId;
            this.PurposeId = item.PurposeId;
            // Status is sent as the enum's integer value, so a value of 3 becomes "3" rather than
            // its name.
            this.Status = Convert.ToString((int)item.Status);
            this.ReasonId = item.AddedReasonId;
            if(item.IsAdded)
            {
                this.Action = ACTION_ADD;
            }
        }
    }
}
