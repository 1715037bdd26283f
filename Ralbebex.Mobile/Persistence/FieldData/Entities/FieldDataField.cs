/*
 * Models one form field as a row of the FD_Field table and builds it from two kinds of
 * definitions. FromXml copies a field definition almost one to one. FromMobileElement maps a
 * mobile form element by its element type onto a field type and fills type-specific settings,
 * using VariableNameToProperty to turn a variable name into a default expression. Each factory
 * creates a fresh GUID Id first and hands it to the option values and follow-up fields it builds,
 * so their ParentId points back at the field. Clone repeats this under a new parent, and IsType
 * and HasImageBase compare Type without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Core.Messages;
using SQLite;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.FieldData.Xml;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Persistence.FieldData.Entities
{
	// ReSharper disable once InconsistentNaming
	[Table("FD_Field")]
    public class FieldDataField : EntityBase, IFieldDataField
    {
        /// <summary>
        /// Height threshold and fixed height: LABEL elements taller than this get ShowFullHeight,
        /// and POPUP fields have their Height forced to this value.
        /// </summary>
        private const int MOBILE_FORM_SINGLE_LINE_HEIGHT = 20;
        /// <summary>
        /// Added to Width for date controls, so a DATETIME element with IsDateControl and width 100
        /// ends up 110 wide.
        /// </summary>
        private const int DATE_CONTROL_WIDTH_MODIFIER = 10;

        /// <summary>
        /// Holds the source definition's id or the element Key, while Id is the row's own GUID.
        /// </summary>
        public string FieldId { get; set; }

        public string ParentId { get; set; }

      

        public bool Repeatable { get; set; }

        public bool ReadOnly { get; set; }

        public int Sequence { get; set; }

        public string Name { get; set; }

        public string Validation { get; set; }

        public string ValidateOn { get; set; }

        public string Type { get; set; }

        public string RequiredValue { get; set; }

        public string Default { get; set; }

        public string Text { get; set; }

        public int? MinSize { get; set; }

        public int? MaxSize { get; set; }

        public bool AllowManual { get; set; }

        public int? MinVal { get; set; }

        public int? MaxVal { get; set; }
        public string MinValText { get; set; }
        public string MaxValText { get; set; }

        public string ComboBoxData { get; set; }

        public int? NumRows { get; set; }

        public bool VerifySingleItem { get; set; }

        public bool UseWorkflowItems { get; set; }
        public bool AllowAddOnVerify { get; set; }
        public bool AllowDuplicates { get; set; }
        
        /// <summary>
        /// Both factories and Clone overwrite this initial true with their source's value.
        /// </summary>
        public bool SupportDuplicateScan { get; set; } = true;

        public bool WarnIfEmpty { get; set; }

        public string IncludePattern { get; set; }

        public string ExcludePattern { get; set; }

        public bool UseExplicitLayout { get; set; }

        public int Xpos { get; set; }

        public int Ypos { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public string Alignment { get; set; }

        public string ValidChars { get; set; }
        public bool IsDateControl { get; set; }

        public bool IsBlank { get; set; }
        public DateTime MinimumDate { get; set; }

        public DateTime MaximumDate { get; set; }

        public string Offset { get; set; }

        public string Description { get; set; }

        public bool Scannable { get; set; }

        public bool ShowFullHeight { get; set; }

		public string LinkId { get; set; }

        /// <summary>
        /// [Ignore] keeps these lists out of the FD_Field columns. Of the members here, only Clone
        /// touches FieldValues, and it starts that list empty; LinkIdValues is set by none of them.
        /// </summary>
        [Ignore]
        public List<string> LinkIdValues { get; set; }
        

		[Ignore]
        public List<IFieldDataValue> FieldValues { get; set; }
        

		[Ignore]
        public List<IFieldDataValue> FieldSettings { get; set; }


		[Ignore]
        public List<IFollowUpField> FollowUpFields { get; set; }

        /// <summary>
        /// Matches the "SIGNATURE" type that FromMobileElement gives DRAWING elements, because
        /// IsType ignores case.
        /// </summary>
        public bool HasImageBase
        {
            get { return IsType("signature") || IsType("image"); }
        }

        /// <summary>
        /// Reads nothing from this instance and returns a new field. No layout, link or date data
        /// is set here.
        /// </summary>
        public IFieldDataField FromXml(FormFieldXml field, string parentId)
        {
            // Generated before the object is built so the same id becomes both the field's Id and
            // the ParentId of its settings and follow-up fields.
            var id = Guid.NewGuid().ToString();
            return new FieldDataField
                   {
                       Id = id,
                       FieldId = field.Id.ToString(),
                       ParentId = parentId,
                       FieldSettings = field.Values.Select(o=> FieldDataValue.FromXml(o, id)).ToList(), 
                       FollowUpFields = field.FollowUpFields.Select(o=>new FollowUpField().FromXml(o, id)).ToList(), 
                       Repeatable = field.Repeatable,
                       ReadOnly = field.ReadOnly,
                       Sequence = field.Sequence,
                       Name = field.Name,
                       Validation = field.Validation,
                       ValidateOn = field.ValidateOn,
                       Type = field.Type,
                       RequiredValue = field.RequiredValue,
                       Default = field.Default,
                       Text = field.Text,
                       MinSize = field.MinSize,
                       MaxSize = field.MaxSize,
                       AllowManual = field.AllowManual,
                       MinVal = field.MinVal,
                       MaxVal = field.MaxVal,
                       MinValText = field.MinValText,
                       MaxValText = field.MaxValText,
                       VerifySingleItem = field.VerifySingleItem,
                       ComboBoxData = field.ComboBoxData,
                       NumRows = field.NumRows,
                       SupportDuplicateScan = field.SupportDuplicateScan
                   };
        }

        /// <summary>
        /// Fields start as not read-only and not repeatable (LIST overrides this), with manual
        /// entry allowed and Validation "req_alphanumeric" for required elements. Element types not
        /// listed in the switch leave Type null, and PrepareMobileForm drops such fields afterward.
        /// </summary>
        public IFieldDataField FromMobileElement(MobileFormElementXml field, string parentId, bool ignoreLinkId, bool useExplicitLayout)
        {
            var id = Guid.NewGuid().ToString();
        
            var ret = new FieldDataField
                      {
                          Id = id,
                          ParentId = parentId,
                          FieldId = field.Key,
                          ReadOnly = false,
                          Repeatable = false,
                          
                          Validation = field.Required ? "req_alphanumeric" : string.Empty,
						  AllowManual = true,
                          UseExplicitLayout = useExplicitLayout,
                          Xpos = field.Xpos,
                          Ypos = field.Ypos,
                          Width = field.Width,
                          Height = field.Height,
                          Alignment = field.Alignment,
                          Default = field.Default,
                          Name = field.Label,
                          LinkId = ignoreLinkId ? null : field.LinkID,
                          MinValText = field.MinVal,
                          MaxValText = field.MaxVal,
                          Scannable = field.Scannable,
                          Description = field.Description,
                          VerifySingleItem = false,
                          UseWorkflowItems = field.UseWorkflowItems,
                          AllowAddOnVerify = field.AllowAddOnVerify,
                          AllowDuplicates = field.AllowDuplicates,
                          SupportDuplicateScan = field.SupportDuplicateScan,
                          WarnIfEmpty = field.WarnIfEmpty,
                          IncludePattern = field.IncludePattern,
                          ExcludePattern = field.ExcludePattern
                      };

            // Computed for every element, but only the LABEL and TEXTBOX branches use it, and only
            // when it is non-empty, in which case it replaces field.Default.
            var calculatedDefaultValue = VariableNameToProperty(field.VariableName);
            
      
            switch (field.Type)
            {
                // The caption comes from Text instead of Label for checkboxes.
                case "CHECKBOX":
                    ret.Type = "YESNO";
                    ret.Name = field.Text;
                    break;
                case "DATETIME":
	                ret.Type = "DATETIME";
	                ret.IsDateControl = field.IsDateControl;
	                // An empty or unparsable bound falls back to the widest DateTime value, which
	                // leaves that side unbounded. Parsing uses the current culture.
	                ret.MinimumDate = DateTime.TryParse(field.DateMin, out var mind) ? mind : DateTime.MinValue;
	                ret.MaximumDate = DateTime.TryParse(field.DateMax, out var maxd) ? maxd : DateTime.MaxValue;
	                ret.IsBlank = field.IsBlank;
	                ret.Offset = field.InitialOffset;
	                if(field.IsDateControl) ret.Width += DATE_CONTROL_WIDTH_MODIFIER;
					break;
                case "DRAWING":
                    ret.Type = "SIGNATURE";
                    break;
                case "LABEL":
                    ret.Type = "LABEL";
                    ret.Text = field.Text;
                    // For example, Height 40 gives true and Height 20 gives false.
                    ret.ShowFullHeight = field.Height > MOBILE_FORM_SINGLE_LINE_HEIGHT;
                    if (!string.IsNullOrEmpty(calculatedDefaultValue))
                    {
	                    ret.Default = calculatedDefaultValue;
                    }
                    break;
                case "POPUP":
                    ret.Type = "COMBO";
                    ret.FieldSettings = new List<IFieldDataValue>();
                    // Options keep their order. Each becomes a value with the option code as Value
                    // and the option label as Label, parented to the new field id.
                    field.Options.ForEach(option =>
                                          {
                                              var v = FieldDataValue.FromXml(option.Code, id);
                                              v.Label = option.Label;
                                              ret.FieldSettings.Add(v);
                                          });
                    // Combo height is fixed whatever the element's own Height is.
                    ret.Height = MOBILE_FORM_SINGLE_LINE_HEIGHT;
                    break;
                case "TEXTBOX":
                    // Multiline takes priority over numeric hints. Otherwise any MinVal, any
                    // MaxVal, or a ValidChars of exactly "cisla" makes the field numeric. For
                    // example, ValidChars "0123456789." with MaxVal "10" gives DECIMAL, while
                    // "cisla" alone gives NUMERIC.
                    if(field.Multiline) { ret.Type = "MEMO"; }
                    else if (!string.IsNullOrEmpty(field.MinVal) || !string.IsNullOrEmpty(field.MaxVal) || (field.ValidChars == "cisla"))
                    {
						// With no allowed characters set the field is NUMERIC. A comma or dot in
						// the allowed characters selects DECIMAL.
						if (field.ValidChars != null && (field.ValidChars.Contains(",") || field.ValidChars.Contains(".")))
						{
							ret.Type = "DECIMAL";
						}
						else
						{
							ret.Type = "NUMERIC";
						}
                        
                    }
                    else { ret.Type = "TEXT"; }

                    if(!string.IsNullOrEmpty(calculatedDefaultValue))
                    {
	                    ret.Default = calculatedDefaultValue;
                    }
                    
                    // MaxChars goes through a predicate that accepts only values above zero. The
                    // MinVal and MaxVal strings are converted as well, next to the raw text kept
                    // in MinValText and MaxValText.
                    ret.MaxSize = StringUtil.ToNullableInt(field.MaxChars, val => val > 0);
                    ret.MinVal = StringUtil.ToNullableInt(field.MinVal);
                    ret.MaxVal = StringUtil.ToNullableInt(field.MaxVal);
                    ret.ValidChars = field.ValidChars;
                    break;
                // PrepareMobileForm removes BUTTON elements before calling this method, so this
                // case is not reached on that path.
                case "BUTTON":
                    ret.Type = "BUTTON";
                    break;
                case "LIST":
	                // A LIST becomes a repeatable scan field, and manual entry stays on unless
	                // ScanOnly is set.
	                ret.Type = "SCAN";
                    ret.Scannable = true;
                    ret.Repeatable = true;
                    ret.AllowManual = !field.ScanOnly;
                    ret.FieldSettings = new List<IFieldDataValue>();
                    // Without a Prepender the field gets an empty settings list rather than null.
                    if (field.Prepender != null)
                    {
                        field.Prepender.Options.ForEach(option =>
                                                        {
                                                            var v = FieldDataValue.FromXml(option.Code, id);
                                                            v.Label = option.Label;
                                                            ret.FieldSettings.Add(v);
                                                        });
                    }
                    break;
            }
		
          
            return ret;
	    }

        private string VariableNameToProperty(string variable)
        {
	        if (string.IsNullOrEmpty(variable))
	        {
		        return string.Empty;
	        }

	        var v = variable.ToLower();
	        switch (v)
	        {
		        case "linenumber":
			        return "@Item.ItemKey";
		        case "ordernumber":
			        return "@Job.DispId";
	        }

	        if (v.StartsWith("orderitemproperties"))
	        {
		        if (v.Equals("orderitemproperties"))
		        {
			        return "@Item.Extension.T2020RawProperties";
		        }
		      
		        // Everything from the first dot on is appended in lower case, so
		        // "OrderItemProperties.Color" gives "@Item.Extension.color". A name such as
		        // "orderitempropertiesx" with no dot falls through to an empty string.
		        if (v.Contains("."))
		        {
			        var sub = v.Substring(v.IndexOf('.'));
			        return $"@Item.Extension{sub}";
		        }
	        }
	        return string.Empty;
        }

        /// <summary>
        /// Deep-copies settings and follow-up fields under a fresh id and starts with no entered
        /// values. Xpos, Ypos, Width, Height, Alignment, UseExplicitLayout, ValidChars, MinValText,
        /// MaxValText, the date settings, Offset, IsBlank and ShowFullHeight are not copied, so the
        /// clone holds their defaults.
        /// </summary>
        public IFieldDataField Clone(string parentId)
        {
            var id = Guid.NewGuid().ToString();
            return new FieldDataField
                   {
                       Id = id,
                       FieldId = FieldId, 
                       ParentId = parentId,
                       FieldSettings = FieldSettings.Any()? FieldSettings.Select(o=>o.Clone(id)).ToList():new List<IFieldDataValue>(), 
                       FollowUpFields = FollowUpFields.Any()? FollowUpFields.Select(o=>o.Clone(id)).ToList() : new List<IFollowUpField>(), 
                       FieldValues = new List<IFieldDataValue>(),
                       Repeatable = Repeatable,
                       ReadOnly = ReadOnly,
                       Sequence = Sequence,
                       Name = Name,
                       Validation = Validation,
                       ValidateOn = ValidateOn,
                       Type = Type,
                       RequiredValue = RequiredValue,
                       Default = Default,
                       Text = Text,
                       MinSize = MinSize,
                       MaxSize = MaxSize,
                       AllowManual = AllowManual,
                       MinVal = MinVal,
                       MaxVal = MaxVal,
                       LinkId = LinkId,
                       Description = Description,
                       VerifySingleItem = VerifySingleItem,
                       UseWorkflowItems = UseWorkflowItems,
                       AllowAddOnVerify = AllowAddOnVerify,
                       AllowDuplicates = AllowDuplicates,
                       Scannable = Scannable,
                       IncludePattern = IncludePattern,
                       ExcludePattern = ExcludePattern,
                       WarnIfEmpty = WarnIfEmpty,
                       ComboBoxData = ComboBoxData,
                       NumRows = NumRows,
                       SupportDuplicateScan = SupportDuplicateScan
                   };
        }


        /// <summary>
        /// Uses an ordinal, case-insensitive comparison, so a null Type matches only a null
        /// argument.
        /// </summary>
        public bool IsType(string type)
        {
            return String.Equals(Type, type, StringComparison.OrdinalIgnoreCase);
        }
    }
}
