/*
 * Holds the measured values attached to an owner. Each Measure arrives from XML with a planned
 * value and optional bounds, while the actual value is set only in code and never goes to or comes
 * from the XML. Measures wraps the list with lookup by key, checks for whether actuals differ from
 * plan, and a clone for a new owner. Entered values arrive as strings: UpdatesAreDifferent parses
 * them and reports whether any differ, and UpdateMeasures writes them into ActualValue position by
 * position, mirrors a quantity measure into an Item's ActualPcs and notifies a callback. Where no
 * actual is set, the planned value stands in.
 */
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.Utils;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class Measures
    {
        /// <summary>
        /// Compared against a lowercased key, so "Quantity" and "QUANTITY" both match.
        /// </summary>
        private const string QUANTITY = "quantity";

        //      This is purely so that the XmlSerializer knows exactly what to call
        //      the node which needs to be a List but but have repeating Element nodes, 
        //      unqualified.
        [XmlElement("Planned", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<Measure> MeasureItems { get; set; }

        /// <summary>
        /// Callback run by UpdateMeasures once for each measure whose ActualValue it has just set.
        /// </summary>
        public delegate void MeasureUpdateAction(Measure m);


        /// <summary>
        /// Returns the first measure whose Key equals key exactly, using an ordinal, case-sensitive
        /// match. Gives null when none matches or the list is null.
        /// </summary>
        public Measure this[string key]
        {
            get
            {
                return MeasureItems?.FirstOrDefault(m => m.Key == key);
            }
        }

        /// <summary>
        /// Gives each measure database ids under ownerId, and through Measure.InitializeDbIds also
        /// its adjustments.
        /// </summary>
        public void IntializeItems(string ownerId)
        {
            MeasureItems.ForEach((m) =>
            {
                m.InitializeDbIds(ownerId);
            });
        }

        [XmlIgnore]
        [Ignore]
        public bool HasMeasures { get => MeasureItems != null && MeasureItems.Any(); }

        /// <summary>
        /// True only when some measure has an actual value that differs from its plan. Measures
        /// without an actual are ignored, so actual 5 against planned 5 gives false, and so does a
        /// null actual.
        /// </summary>
        [XmlIgnore]
        [Ignore]
        public bool HasMeasureChanges
        {
            get
            {
                if (MeasureItems != null)
                {
                    return MeasureItems.Any(m => m.ActualValue.HasValue && m.ActualValue != m.PlannedValue);
                }
                return false;
            }
        }

        /// <summary>
        /// True when at least one measure has an actual value, even if it equals the planned value.
        /// </summary>
        [XmlIgnore]
        [Ignore]
        public bool HasActualValues { get
            {
                if (MeasureItems != null)
                {
                    return MeasureItems.Exists(m => m.ActualValue.HasValue);
                }
                return false;
            }
        }

        /// <summary>
        /// Unlike HasMeasureChanges, a measure with no actual value counts here, because null
        /// compared with a decimal is always unequal: actual null with planned 5 gives true.
        /// </summary>
        [XmlIgnore]
        [Ignore]
        public bool HasPendingUpdates
        {
            get
            {
                return MeasureItems.Any(m => m.ActualValue != m.PlannedValue);
            }
        }

        /// <summary>
        /// Creates the list on first use, so Add works on an instance deserialized without any
        /// measures.
        /// </summary>
        public void Add(Measure measure)
        {
            if (MeasureItems == null)
            {
                MeasureItems = new List<Measure>();
            }
            MeasureItems.Add(measure);
        }

        public void Clear()
        {
            MeasureItems?.Clear();
        }

        /// <summary>
        /// Matches "quantity" case-insensitively through ToLower. A null key yields null, which
        /// never equals the constant, so the result is false.
        /// </summary>
        public static bool IsQuantity(string key)
        {
            return key?.ToLower() == QUANTITY;
        }

        /// <summary>
        /// Uses the first quantity measure's whole-piece value. It falls back to pcs only when no
        /// such measure exists or the list is null; a found measure whose value cannot convert
        /// yields 0, not pcs.
        /// </summary>
        public int GetQuantityFromMeasures(int pcs = 0)
        {
            return MeasureItems?.FirstOrDefault(mi => IsQuantity(mi.Key))?.GetCorrectActualPcs() ?? pcs;
        }

        /// <summary>
        /// Returns null, not an empty instance, when src is null or has no measures. Each copy is a
        /// new Measure carrying the listed values, with OwnerId set to ownerId rather than copied.
        /// </summary>
        public static Measures CloneMeasures(Measures src, string ownerId)
        {
            Measures measures = null;

            if (src != null && src.HasMeasures)
            {
                measures = new Measures();
                measures.MeasureItems = new List<Measure>();
                src.MeasureItems.ForEach((msr) =>
                {
                    Measure m = new Measure
                    {
                        ActualValue = msr.ActualValue,
                        Fid = msr.Fid,
                        Key = msr.Key,
                        MeasureId = msr.MeasureId,
                        MeasureName = msr.MeasureName,
                        OwnerId = ownerId,
                        PlannedValue = msr.PlannedValue,
                        ManualPrompt = msr.ManualPrompt
                    };
                    measures.MeasureItems.Add(m);
                });
            }

            return measures;
        }

        //
        // This will compare the List<string> updates against the measures parameter.
        // For efficiency, this function doesn't need to check whether measures or updates are empty
        // since it is checked higher at the Job Level
        //
        public bool? UpdatesAreDifferent(List<string> updates)
        {
            // Looping through all the values in updates
            // If any actualValues are different from measures, return true
            bool diff = false;

            // Pairs updates[i] with MeasureItems[i], so the caller's list must follow the
            // measures' order and be no longer than it. Each value is compared against the actual
            // value, or against the planned one when no actual is set.
            for (int i = 0; i < updates.Count; i++)
            {
                var m = MeasureItems[i];
                var actual = m.ActualValue ?? m.PlannedValue;

                if (StringUtil.ToDecimal(updates[i], out decimal actualVal))
                {
                    if(actualVal != actual)
                    {
                        // Keeps scanning after a difference so that a later unparsable string
                        // still returns null. With plan values 4 and 6, updates "5","x" give null,
                        // while "5","6" give true.
                        diff = true;
                    }
                }
                else
                {
                    // String value is NOT a valid Decimal.  Return null to indicate failure.
                    return null;
                }
            }
            return diff;
        }

        /// <summary>
        /// Applies each parsable string to the measure at the same index. An unparsable one leaves
        /// that measure untouched and skips the callback for it.
        /// </summary>
        public void UpdateMeasures(List<string> updates, Measures.MeasureUpdateAction updateAction, Item item = null)
        {
            for (int i = 0; i < updates.Count; i++)
            {
                decimal actualVal;
                if (StringUtil.ToDecimal(updates[i], out actualVal))
                {
                    if (IsQuantity(MeasureItems[i].Key) && item != null)
                    {
                        // The cast truncates toward zero, so "2.9" sets ActualPcs to 2. The item
                        // is updated only when one is passed in.
                        item.ActualPcs = (int)actualVal;
                    }
                    MeasureItems[i].ActualValue = actualVal;

                    // Invoked after ActualValue is set, so the callback sees the new value.
                    updateAction.Invoke(MeasureItems[i]);
                }
            }
        }
    }

	public class Measure : OwnedEntityBase, IComparable
	{
        [XmlAttribute( "Fid" ) ]
		public string Fid 
		{
			get;
			set;
		}

        [XmlAttribute("mId")]
        public string MeasureId
		{
			get;
			set;
		}

        [XmlAttribute("sName")]
        public string MeasureName
		{
			get;
			set;
		}

        [XmlAttribute]
        public string Key
		{
			get;
			set;
		}

		// 
        // For MVP scope, the actual input will be a value matching
		// 		the units below.  No conversion logic or units type will be used.
		//
        [XmlAttribute( "Value", DataType = "decimal" )]
        public decimal PlannedValue
		{
			get;
			set;
		}

        [XmlAttribute(DataType = "boolean")]
        public bool ManualPrompt
        {
            get;
            set;
        }

        [XmlIgnore]
		public decimal? MinValue
		{
			get;
			set;
		}

        /// <summary>
        /// XmlSerializer cannot write a nullable decimal as an attribute, so this string carries
        /// MinValue instead. A null MinValue gives a null string and the attribute is left out; the
        /// setter parses with StringUtil.ToNullableDecimal.
        /// </summary>
        [XmlAttribute("MinValue")]
        public string MinValueStr
        {
            get
            {
                return MinValue?.ToString();
            }
            set
            {
                MinValue = StringUtil.ToNullableDecimal(value);
            }
        }

        [XmlIgnore]
        public decimal? MaxValue
		{
			get;
			set;
		}

        /// <summary>
        /// Same string bridge as MinValueStr, for MaxValue.
        /// </summary>
        [XmlAttribute("MaxValue")]
        public string MaxValueStr
        {
            get
            {
                return MaxValue?.ToString();
            }
            set
            {
                MaxValue = StringUtil.ToNullableDecimal(value);
            }
        }

        [XmlAttribute]
        public string Units
		{
			get;
			set;
		}

        /// <summary>
        /// Marked XmlIgnore, so it is never read from the XML; it starts null and is set by
        /// UpdateMeasures or directly.
        /// </summary>
        [XmlIgnore]
		public decimal? ActualValue
		{
			get;
			set;
		}

        [XmlIgnore]
        [Ignore]
        public Adjustments Adjustments { get; set; }

        [XmlIgnore]
        [Ignore]
        public string AdjustedValue
        {
            // Formats the actual value when one exists, otherwise the planned value, both through
            // FormatValue.
            get
            {
                if (!ActualValue.HasValue)
                {
                    return FormatValue(PlannedValue);
                }
                return FormatValue(ActualValue.Value);
            }
        }

        [XmlIgnore]
        [Ignore]
        public bool HasAdjustments { get { return Adjustments != null ? Adjustments.HasAdjustments : false; } }

        /// <summary>
        /// Convert.ToInt32 rounds a decimal to the nearest integer, sending halves to the even one,
        /// so 2.5 gives 2 and 3.5 gives 4. A value outside the int range throws OverflowException,
        /// which is caught and turned into 0.
        /// </summary>
        public int GetCorrectActualPcs()
        {
            try
            {
                return Convert.ToInt32(ActualValue ?? PlannedValue);
            }
            catch (Exception)
            {
            }
            return 0;
        }

        /// <summary>
        /// Creates the Adjustments container on first use.
        /// </summary>
        public void AddAdjustment(Adjustment adjustment)
        {
            if (Adjustments == null)
            {
                Adjustments = new Adjustments();
            }
            Adjustments.Add(adjustment);
        }

        /// <summary>
        /// Runs the base initialisation first, then passes this measure's Id as the owner id of
        /// each adjustment.
        /// </summary>
        public override void InitializeDbIds(string ownerId)
        {
            base.InitializeDbIds(ownerId);
            if (HasAdjustments)
            {
                Adjustments.AdjustmentList.ForEach(adj => adj.InitializeDbIds(Id));
            }
        }

        public int CompareTo(object obj)
        {
            // Returns -1 when obj is not a Measure, including when it is null.
            Measure m = obj as Measure;
            if (m != null)
            {
                // When either side lacks a MeasureId, orders by MeasureName and then by Units;
                // string.Compare sorts null before any string.
                if(string.IsNullOrEmpty(MeasureId) || string.IsNullOrEmpty(m.MeasureId))
                {
                    int result = string.Compare(MeasureName, m.MeasureName);
                    if (result == 0)
                    {
                        result = string.Compare(Units, m.Units);
                    }
                    return result;
                }
                else
                {
                    // With both MeasureIds present, identical Fid, MeasureId and Key give 0;
                    // otherwise the order is that of MeasureId.
                    if (Fid == m.Fid && MeasureId == m.MeasureId && Key == m.Key)
                    {
                        return 0;
                    }
                    return string.Compare(MeasureId, m.MeasureId);
                }
            }
            return -1;
        }

        /// <summary>
        /// Writes up to five decimal places, drops trailing zeros and uses the current culture's
        /// separator: 12.500 gives "12.5", 3 gives "3" and 1.234567 gives "1.23457".
        /// </summary>
        public static string FormatValue(decimal value)
        {
            return value.ToString("0.#####");
        }
    }
}
