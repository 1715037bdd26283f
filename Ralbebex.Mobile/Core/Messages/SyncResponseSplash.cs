namespace Ralbebex.Mobile.Core.Messages
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="Splash", IsNullable=false)]
    public partial class SyncResponseSplash
    {
        /// <summary>
        /// The splash picture as base64 text; "..." stands for no picture.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Image { get; set; }
    }
}
