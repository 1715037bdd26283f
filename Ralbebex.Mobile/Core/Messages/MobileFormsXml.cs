using System.Collections.Generic;
namespace Ralbebex.Mobile.Core.Messages
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <summary>
    /// The mobile forms of the workflows (2020 mode), sent with the configuration.
    /// </summary>
    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="MobileForms", IsNullable=false)]
    public partial class MobileFormsXml
    {
        [System.Xml.Serialization.XmlElementAttribute("MobileForm", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<MobileFormXml> MobileForms { get; set; }
    }

    /// <summary>
    /// One workflow: Type is the action that opens it (e.g. "Service"), Forms its pages.
    /// </summary>
    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class MobileFormXml
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FormId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="int")]
        public int WorkflowId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="int")]
        public int PurposeId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ActivityLabel { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Form", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<MobileChildFormXml> Forms { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("AlternateEntryPoints", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MobileFormAlternateEntryPointsXml AlternateEntryPoints { get; set; }
    }

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class MobileChildFormXml
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FormId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Title { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Element", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<MobileFormElementXml> Elements { get; set; }
    }

    /// <summary>
    /// One control of a page; Type is LABEL, TEXTBOX, POPUP, DATETIME, LIST, DRAWING, CHECKBOX or BUTTON.
    /// </summary>
    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class MobileFormElementXml
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Label { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Text { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Alignment { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FormKey { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="int")]
        public int Xpos { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="int")]
        public int Ypos { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="int")]
        public int Width { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="int")]
        public int Height { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool Required { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool Multiline { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool Scannable { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool ScanOnly { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool UseLastValue { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Default { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MinVal { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MaxVal { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MaxChars { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ValidChars { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VariableName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LinkID { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool IsDateControl { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string InitialOffset { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DateMin { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DateMax { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool IsBlank { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool AllowDuplicates { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool SupportDuplicateScan { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool AllowRemove { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool AllowAddOnVerify { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string IncludePattern { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ExcludePattern { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool ConvertData { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool WarnIfEmpty { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="int")]
        public int LinkServiceQty { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool UseWorkflowItems { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="int")]
        public int Count { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Option", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<MobileFormElementOptionXml> Options { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Prepender", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MobileFormListPrepender Prepender { get; set; }
    }

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class MobileFormElementOptionXml
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Label { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code { get; set; }
    }

    /// <summary>
    /// Choices put in front of the values scanned into a LIST element.
    /// </summary>
    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class MobileFormListPrepender
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Default { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="int")]
        public int Count { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Option", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<MobileFormElementOptionXml> Options { get; set; }
    }

    /// <summary>
    /// Forms opened instead of the first one when the named property has one of the listed values.
    /// </summary>
    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class MobileFormAlternateEntryPointsXml
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PropertyName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PropertySource { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("EntryPoint", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<MobileFormEntryPointXml> EntryPoints { get; set; }
    }

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class MobileFormEntryPointXml
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Form { get; set; }
    }
}
