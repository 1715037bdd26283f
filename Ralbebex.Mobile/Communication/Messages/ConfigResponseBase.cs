/*
 * Holds the configuration payload shared by login and sync responses. Each child element of the
 * response root maps to one optional section, from configuration and master data through users,
 * receipt formats, mobile forms, licences and REST services, plus a UTCOffset attribute.
 * XmlSerializer fills only the sections present in a reply and leaves the rest null, so consumers
 * must treat every section as possibly missing. Because the class is abstract, it is only
 * deserialized through a concrete subclass that supplies the root element name.
 */
using System.CodeDom.Compiler;
using System.Xml.Schema;
using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Core.Messages;

namespace Ralbebex.Mobile.Communication.Messages
{
    /// <summary>
    /// Elements are matched by the exact names given in each XmlElement, which can differ from the
    /// property name, as with MobileForms for MobileFormsXml and RESTServices for RestServices.
    /// Changing one of these strings stops that section from being read.
    /// </summary>
    public abstract class ConfigResponseBase : BaseResponse
    {
        /// <remarks/>
        [XmlElement("Cfg", Form = XmlSchemaForm.Unqualified)]
        public SyncResponseCfg Cfg { get; set; }

        /// <remarks/>
        [XmlElement("MasterData", Form = XmlSchemaForm.Unqualified)]
        public SyncResponseMasterData MasterData { get; set; }

        /// <remarks/>
        [XmlElement("ServerMetaData", Form = XmlSchemaForm.Unqualified)]
        public SyncResponseServerMetaData ServerMetaData { get; set; }

        /// <remarks/>
        [XmlElement("Splash", Form = XmlSchemaForm.Unqualified)]
        public SyncResponseSplash Splash { get; set; }

        /// <remarks/>
        [XmlElement("ResourceDictionary", Form = XmlSchemaForm.Unqualified)]
        public ResourceDictionary ResourceDictionary { get; set; }

        /// <remarks/>
        [XmlElement("Modules", Form = XmlSchemaForm.Unqualified)]
        public SyncResponseModules Modules { get; set; }

        /// <remarks/>
        [XmlElement("RouteTemplates", Form = XmlSchemaForm.Unqualified)]
        public SyncResponseRouteTemplates RouteTemplates { get; set; }

        /// <remarks/>
        [XmlElement("Assets", Form = XmlSchemaForm.Unqualified)]
        public SyncResponseAssets Assets { get; set; }

        /// <remarks/>
        [XmlElement("Purposes", Form = XmlSchemaForm.Unqualified)]
        public SyncResponsePurposes Purposes { get; set; }

        /// <remarks/>
        [XmlElement("PurposeCategories", Form = XmlSchemaForm.Unqualified)]
        public SyncResponsePurposeCategories PurposeCategories { get; set; }

        /// <remarks/>
        [XmlElement("Reasons", Form = XmlSchemaForm.Unqualified)]
        public SyncResponseReasons Reasons { get; set; }

        /// <remarks/>
        [XmlElement("Dispositions", Form = XmlSchemaForm.Unqualified)]
        public SyncResponseDispositions Dispositions { get; set; }

        /// <remarks/>
        [XmlElement("Users", Form = XmlSchemaForm.Unqualified)]
        public SyncResponseUsers Users { get; set; }

        /// <remarks/>
        [XmlElement("ReceiptFormats", Form = XmlSchemaForm.Unqualified)]
        public SyncResponseReceiptFormats ReceiptFormats { get; set; }

        /// <remarks/>
        [XmlElement("ReceiptImages", Form = XmlSchemaForm.Unqualified)]
        public SyncResponseReceiptImages ReceiptImages { get; set; }

        /// <remarks/>
        [XmlElement("MobileForms", Form = XmlSchemaForm.Unqualified)]
        public MobileFormsXml MobileFormsXml { get; set; }

        /// <remarks/>
        [XmlElement("Licenses", Form = XmlSchemaForm.Unqualified)]
        public SyncResponseLicences Licenses { get; set; }

        /// <remarks/>
        [XmlElement("RESTServices", Form = XmlSchemaForm.Unqualified)]
        public SyncResponseRestServices RestServices { get; set; }

        /// <remarks/>
        [XmlAttribute()]
        public string UTCOffset { get; set; }
    }
}
