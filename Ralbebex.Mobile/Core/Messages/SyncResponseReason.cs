/*
 * Describes one reason read from a Reason element and keeps a parsed set of allowed purpose ids
 * alongside the raw comma-separated PurposeIds attribute. Setting the raw string makes
 * SetPurposeIds rebuild the set, and AllowPurpose answers from that set; reasons sort by their Id
 * attribute.
 */
using System;
using System.Collections.Generic;
namespace Ralbebex.Mobile.Core.Messages
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="Reason", IsNullable=false)]
    public partial class SyncResponseReason : IComparable
    {
        private string _purposeIdStr;

        [System.Xml.Serialization.XmlAttributeAttribute("Id")]
        public string ReasonId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ReasonCategoryId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Label { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("PurposeIds")]
        public string PurposeIdStr
        {
            // A null raw value reads back as an empty string, so SetPurposeIds and callers never
            // see null here.
            get { return _purposeIdStr ?? ""; }
            set
            {
                _purposeIdStr = value;
                // This setter is the only path that updates PurposeIds, which has a private
                // setter, so the set stays in step with the text.
                SetPurposeIds();
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool ReopenEnabled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool DispositionEnabled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int BreakTimeInMinutes { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public HashSet<string> PurposeIds { get; private set; }

        public bool AllowPurpose(string purposeId)
        {
            // A null set means no restriction, as does a null or empty purposeId; for "A, B" the
            // set is {A, B}, so AllowPurpose("B") is true and AllowPurpose("C") is false.
            return PurposeIds == null || String.IsNullOrEmpty(purposeId) || PurposeIds.Contains(purposeId);
        }


        public int CompareTo(object obj)
        {
            var item = obj as SyncResponseReason;
            if (item != null)
            {
                return this.ReasonId.CompareTo(item.ReasonId);

            }
            else
            {
                throw new ArgumentException("not supported (Reason)");
            }
        }

        private void SetPurposeIds()
        {
            if (!String.IsNullOrEmpty(PurposeIdStr))
            {
                PurposeIds = new HashSet<string>();
                // Entries are trimmed and blanks skipped, so " A,,B " gives {A, B}; text of only
                // commas and spaces gives an empty, non-null set that rejects every non-empty
                // purpose id.
                foreach (var p in PurposeIdStr.Split(','))
                {
                    var id = p?.Trim();
                    if (id?.Length > 0)
                    {
                        PurposeIds.Add(id);
                    }
                }
            }
            else
            {
                PurposeIds = null;
            }
        }

    }
}
