/*
 * Holds the REST entries under a RESTServices element and looks one up by name, ignoring case.
 * Each SyncResponseRestService keeps a primary and a backup URL and a private switch that
 * ChangeURL can flip only once, so CurrentURL moves from primary to backup but never back.
 */
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Core.Messages
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="RESTServices", IsNullable=true)]
    public partial class SyncResponseRestServices : Interfaces.ISyncResponseList
    {
        [System.Xml.Serialization.XmlElementAttribute("REST", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<SyncResponseRestService> RestServices { get; set; }

        /// <summary>
        /// Count on a null list yields null, and null &gt; 0 is false.
        /// </summary>
        public bool HasData { get { return RestServices?.Count > 0; } }

        public SyncResponseRestService GetService(string name)
        { 
            // Returns null when the list is missing or no Name matches; if names repeat, the first
            // match wins.
            return RestServices?.FirstOrDefault(rs => StringUtil.CompareInvariantIgnoreCase(rs.Name, name) == 0);
        }

        public SyncResponseRestService GetImageStorageService()
        {
            return GetService("ImageStorageService");
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", ElementName="REST", IsNullable=false)]
    public partial class SyncResponseRestService
    {
        [System.Xml.Serialization.XmlElementAttribute()]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string PrimaryURL { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string BackupURL { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseImageStore { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("UseImageStore", IsNullable=true)]
        public string UseImageStoreStr
        {
            get
            {
                // Written back as "1" or "0"; reading accepts whatever
                // ConfigurationParser.ParseBool understands and falls back to false.
                return this.UseImageStore ? "1" : "0";
            }
            set
            {
                this.UseImageStore = Util.ConfigurationParser.ParseBool(value, false);
            }
        }

        /// <summary>
        /// Starts on the primary URL; only ChangeURL changes it, and only from true to false.
        /// </summary>
        bool usePrimaryURL = true;
        
        public string ChangeURL()
        {
            string before = CurrentURL;
            if (usePrimaryURL && !string.IsNullOrEmpty(BackupURL))
            {
                usePrimaryURL = !usePrimaryURL;
            }
            // Returns null when the address did not change, which happens with no backup, with the
            // backup already in use, or with a backup equal to the primary.
            return (CurrentURL == before) ? null : CurrentURL;
        }

        public string CurrentURL
        {
            get
            {
                return usePrimaryURL ? PrimaryURL : BackupURL;
            }
        }
        
    }

}
