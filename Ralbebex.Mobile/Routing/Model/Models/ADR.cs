/*
 * Holds an ADR declaration, its ADRItem entries and a one-letter tunnel code, mapped to both XML
 * and SQLite. Values arrive from XML as strings through the *Str properties. Those setters
 * validate the text, log a warning through the resolved ILoggerService and fall back to 0 or an
 * empty string. The typed properties hold the values SQLite sees. Cloning builds fresh objects
 * first and then calls InitializeDbIds with the new owner, which passes from the ADR down to each
 * of its items.
 */
using System;
using System.Globalization;
using System.Linq;

using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;

using System.Xml.Serialization;
using System.Linq.Expressions;
using System.Text.RegularExpressions;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public sealed class ADR: OwnedEntityBase
    {
        [XmlElement]
        public string Declaration { get; set; }
        
        /// <summary>
        /// Kept out of the ADR's SQLite row; both CloneADR and InitializeDbIds tolerate a null
        /// array.
        /// </summary>
        [XmlArray("ADRItems")]
        [XmlArrayItem("ADRItem")]
        [SQLite.Ignore]
        public ADRItem[] ADRItems { get; set; }

        // For XML Serialization
        [XmlIgnore]
        public string TunnelCode { get; set; }

        // For SQLite storage
        [SQLite.Ignore]
        [XmlElement("TunnelCode")]
        public string TunnelCodeStr { get { return TunnelCode; } set { TunnelCode = ValidateTunnelCode(value); } }

        /// <summary>
        /// Accepts exactly one ASCII letter in either case. "E" is kept as is, while "EE", "1" or
        /// an empty string log a warning and become String.Empty. Only the XML-facing TunnelCodeStr
        /// setter runs this check; assigning TunnelCode directly, as CloneADR does, bypasses it.
        /// </summary>
        private string ValidateTunnelCode(string value)
        {
            if (!Regex.IsMatch(value, "^[a-zA-Z]{1}$"))
            {
                // Log a warning
                Resolver.Resolve<ILoggerService>().Warning("Invalid TunnelCode: '" + value + "'");
                return String.Empty;
            }
            return value;
        }
       
        #region Overridden methods
        /// <summary>
        /// Returns null for a null source. Declaration and TunnelCode are copied, and each item is
        /// cloned (a null array stays null). Ids are assigned only after that, so the cascade in
        /// InitializeDbIds reaches the cloned items.
        /// </summary>
        public static ADR CloneADR(ADR adr, string ownerId)
        {
            if (adr != null)
            {
                var newADR = new ADR()
                {
                    Declaration = adr.Declaration,
                    TunnelCode = adr.TunnelCode,
                };
                newADR.ADRItems = adr.ADRItems?.Select(adrItem => adrItem.Clone()).ToArray();
                newADR.InitializeDbIds(ownerId);
                return newADR;
            }
            return null;
        }

        /// <summary>
        /// Gives this ADR its own ids through the base class, then hands the same ownerId to every
        /// item; a null item array is skipped.
        /// </summary>
        public override void InitializeDbIds(string ownerId)
        {
            base.InitializeDbIds(ownerId);
            ADRItems?.ForEach(adrItem => adrItem.InitializeDbIds(ownerId));
        }
        #endregion
    }

    public sealed partial class ADRItem: OwnedEntityBase
    {
        #region private convenience methods

        /// <summary>
        /// Resolved when each item is constructed, so it is ready before the deserializer calls any
        /// Str setter.
        /// </summary>
        private ILoggerService Logger { get; } = Resolver.Resolve<ILoggerService>();

        private void LogInvalidValue(string value, string name)
        {
            Logger.Warning("Invalid " + name + ": '" + value + "'");
        }

        /// <summary>
        /// Uses the current culture's integer rules. "12" gives 12. "-3" parses, but ToPositiveNum
        /// turns it into 0 with a warning. "abc" logs a warning and returns 0.
        /// </summary>
        private Int32 ToInt(string value, string name)
        {
            if (Int32.TryParse(value, out int valInt))
            {
                return ToPositiveNum(valInt, name);
            }

            LogInvalidValue(value, name);
            return 0;
        }

        /// <summary>
        /// Allows exponents and group separators under the invariant culture, so "1,250.5" gives
        /// 1250.5 and "2e3" gives 2000; text that does not parse, or a negative value, yields 0
        /// with a warning.
        /// </summary>
        private Double ToDouble(string value, string name)
        {
            if (Double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out double valInt))
            {
                return ToPositiveNum(valInt, name);
            }

            LogInvalidValue(value, name);
            return 0;
        }

        /// <summary>
        /// A negative value logs a warning and becomes 0.
        /// </summary>
        private T ToPositiveNum<T>(T value, string name) where T : IComparable<T>
        {
            // Zero passes, because only values below default(T) are rejected.
            if (value.CompareTo(default(T)) >= 0)
            {
                return value;
            }

            LogInvalidValue(value.ToString(), name);
            return default(T);
        }
        #endregion

        #region property backing fields
        [XmlIgnore]
        public Int32 Category { get; set; }

        [SQLite.Ignore]
        [XmlAttribute(nameof(Category))]
        public string CategoryStr { get { return Category.ToString(); } set { Category = ToInt(value, nameof(Category)); } }

        [XmlIgnore]
        public Double WeightKg { get; set; }

        /// <summary>
        /// Parsing and formatting use the invariant culture, as the route's other numbers, whatever
        /// the device setting.
        /// </summary>
        [SQLite.Ignore]
        [XmlAttribute(nameof(WeightKg))]
        public string WeightKgStr { get {return WeightKg.ToString(CultureInfo.InvariantCulture);} set { WeightKg = ToDouble(value, nameof(WeightKg)); } }

        [XmlIgnore]
        public Int32 Points { get; set; }

        [SQLite.Ignore]
        [XmlAttribute(nameof(Points))]
        public string PointsStr { get { return Points.ToString(); } set { Points = ToInt(value, nameof(Points)); } }

        #endregion

        #region Overridden methods
        // Single point for this type of clone
        internal ADRItem Clone()
        {
            // Copies only the three numeric values, without revalidating them; the clone receives
            // ids afterwards from the owning ADR's InitializeDbIds, as CloneADR arranges.
            return new ADRItem() { Category = Category, WeightKg = WeightKg, Points = Points };
        }
        #endregion
    }
}
