/*
 * Defines the XML element shapes for field values, repeatable field groups and scan audits carried
 * inside routing messages. MessageFieldElement keeps typed properties for code and pairs them with
 * string wrapper properties that XmlSerializer reads and writes as attributes. Properties marked
 * XmlIgnore stay local and never appear in the XML. Field elements nest through Childs and
 * RFields, and the two field classes call each other's Clone recursively, so a copy shares no
 * child lists with its source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Ralbebex.Mobile.Routing.Helpers;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Routing.Messages
{
    public class MessageFieldElement
    {
        [XmlAttribute]
        public string FId { get; set; }

        /// <summary>
        /// Kept out of the XML; it travels only as the string produced by TStampXml.
        /// </summary>
        [XmlIgnore]
        public DateTime TStamp { get; set; }

        [XmlAttribute("TStamp")]
        public string TStampXml
        {
            // Serializing reads this getter, which formats TStamp through DateTimeUtil;
            // deserializing calls the setter, which parses the attribute back into TStamp.
            get { return DateTimeUtil.ToValidwGLNDateTimeStr(TStamp, true); }
            set { TStamp = DateTimeUtil.ParsewGlnDateTime(value); }
        }

        [XmlAttribute]
        public string Label { get; set; }

        [XmlAttribute("ImageTID")]
        public string ImageId { get; set; }

        [XmlIgnore]
        public string Image { get; set; }

        [XmlAttribute("Mode")]
        public string ModeXml
        {
            // Returns null when Mode is None, and XmlSerializer omits null string attributes. The
            // setter parses with None as the second argument to EnumUtil.Parse.
            get { return Mode != ServiceMode.None ? Mode.ToXmlString() : null; }
            set { Mode = EnumUtil.Parse<ServiceMode>(value, ServiceMode.None); }
        }

        [XmlIgnore]
        public ServiceMode Mode { get; set; }

        [XmlIgnore]
        public int Seq { get; set; }

        [XmlIgnore]
        public string Type { get; set; }

        [XmlAttribute]
        public string Value { get; set; }

        [XmlAttribute]
        public string Qty { get; set; }

        /// <summary>
        /// XmlSerializer finds this method by the ShouldSerialize naming convention; a null or
        /// empty Qty drops the Qty attribute from the output.
        /// </summary>
        public bool ShouldSerializeQty()
        {
            return !string.IsNullOrEmpty(Qty);
        }

        [XmlIgnore]
        public string Name { get; internal set; }

        /// <summary>
        /// XmlElement on a list writes each item as a sibling RField element, with no wrapper
        /// element.
        /// </summary>
        [XmlElement("RField")]
        public List<MessageRepeatableFieldElement> RFields { get; set; }

        [XmlElement("Child")]
        public List<MessageFieldElement> Childs { get; set; }

        [XmlIgnore]
        public bool IsStopPhoto { get; set; }

        /// <summary>
        /// Compares Type ignoring case: "Image" or "SIGNATURE" gives true, while null or "text"
        /// gives false.
        /// </summary>
        [XmlIgnore]
        public bool HasImageBase => string.Equals(Type, "signature", StringComparison.OrdinalIgnoreCase) ||
                                   string.Equals(Type, "image", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Deep copy: children and repeatable fields are cloned, not shared. Null Childs or RFields
        /// yield empty lists in the clone.
        /// </summary>
        public MessageFieldElement Clone()
        {
            // ModeXml is assigned before Mode, so the later Mode assignment overwrites whatever
            // the ModeXml setter parsed; the clone's Mode always equals the source's.
            var field = new MessageFieldElement
            {
                FId = FId,
                Label = Label,
                TStamp = TStamp,
                ModeXml = ModeXml,
                Mode = Mode,
                Type = Type,
                Value = Value,
                Qty = Qty,
                Name = Name,
                ImageId = ImageId,
                Image = Image,
                Childs = new List<MessageFieldElement>(),
                RFields = new List<MessageRepeatableFieldElement>()
            };

            // Like the repeatable clone below, these loops tolerate null lists.
            foreach (MessageFieldElement j in Childs ?? Enumerable.Empty<MessageFieldElement>())
                field.Childs.Add(j.Clone());
            foreach (MessageRepeatableFieldElement t in RFields ?? Enumerable.Empty<MessageRepeatableFieldElement>())
                field.RFields.Add(t.Clone());

            return field;
        }
    }

    public class MessageRepeatableFieldElement
    {
        [XmlElement("Field")]
        public List<MessageFieldElement> Fields { get; set; }

        [XmlElement("Child")]
        public List<MessageFieldElement> Childs { get; set; }

        public MessageRepeatableFieldElement Clone()
        {
            MessageRepeatableFieldElement clone = new MessageRepeatableFieldElement
            {
                Fields = new List<MessageFieldElement>(),
                Childs = new List<MessageFieldElement>()
            };

            // A null source list leaves an empty list in the clone rather than null.
            Fields?.ForEach(f => clone.Fields.Add(f.Clone()));
            Childs?.ForEach(ch => clone.Childs.Add(ch.Clone()));

            return clone;
        }

        /// <summary>
        /// True only when Fields is non-null and holds at least one element.
        /// </summary>
        public bool HasFields => Fields?.Any() == true;
    }

    public class ScanAuditElement
    {
        /// <summary>
        /// Each scan is written as a repeated Scan element directly under this element, with no
        /// wrapper.
        /// </summary>
        [XmlElement("Scan")]
        public List<ScanElement> Scans { get; set; }
    }

    public class ScanElement
    {
        [XmlAttribute("Id")]
        public string Id { get; set; }

        [XmlAttribute("Reason")]
        public string Reason { get; set; }
    }
}
