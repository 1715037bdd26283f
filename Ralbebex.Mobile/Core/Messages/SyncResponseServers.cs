using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.Extensions;

namespace Ralbebex.Mobile.Core.Messages
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", ElementName="Server", IsNullable=false)]
    [DebuggerDisplay("Name={Name}")]
    public partial class SyncResponseServer
    {
        [XmlAttribute()]
        public string Name { get; set; }

        [XmlAttribute()]
        public string FQDN { get; set; }

        [XmlAttribute()]
        public string SSL { get; set; }

        [XmlAttribute()]
        public string Default { get; set; }

        [XmlIgnore()]
        [DefaultValue(false)] public bool IsBroken { get; set; }
    }
}

namespace Ralbebex.Mobile.Core.Messages
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", ElementName = "Servers", IsNullable = false)]
    public partial class SyncResponseServers
    {
        [XmlElement("Server", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<SyncResponseServer> Server { get; set; }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", ElementName = "Services", IsNullable = false)]
    public partial class SyncResponseServices
    {
        [XmlAttribute()]
        public string ServiceName { get; set; }

        [XmlElement("Service", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SyncResponseService[] Service { get; set; }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", ElementName = "Service", IsNullable = false)]
    [DebuggerDisplay("Name={Name}")]
    public partial class SyncResponseService
    {
        [XmlAttribute()]
        public string Name { get; set; }

        [XmlAttribute()]
        public string URL { get; set; }
    }
}

namespace Ralbebex.Mobile.Core.Messages
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", ElementName = "ServerMetaData", IsNullable = false)]
    public partial class SyncResponseServerMetaData : SyncResponseServerMetaDataBase
    {
        [XmlElement("Services", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SyncResponseServices Services { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("REST", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SyncResponseRestServerMetaData[] RestChannels { get; set; }

        public SyncResponseService GetService(string name) =>
            Services?.Service?.FirstOrDefault(service => service.Name.ToLower() == name.ToLower());

        public SyncResponseRestServerMetaData GetChannel(string name) =>
            RestChannels?.FirstOrDefault(channel => channel.Name.ToLower() == name.ToLower());
        
        public override string CreateUrl(string serviceName, string groupName = null)
        {
            var url = string.Empty;
            if (CurrentServer != null)
            {
                var server = CurrentServer;
                var service = GetService(serviceName);
                if (service != null)
                {
                    url = ConstructUrl(server.SSL, server.FQDN, service.URL);
                }
            }
            return url;
        }
    }
}

namespace Ralbebex.Mobile.Core.Messages
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", ElementName = "REST", IsNullable = false)]
    public partial class SyncResponseRestServerMetaData : SyncResponseServerMetaDataBase
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Services", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SyncResponseServices[] ServiceGroups { get; set; }

        public SyncResponseService GetService(string group, string service)
        {
            if (ServiceGroups == null)
            {
                return null;
            }
            var serviceGroup = ServiceGroups.FirstOrDefault(g => g.ServiceName.ToLower() == group.ToLower());
            var services = serviceGroup?.Service;

            return services?.FirstOrDefault(s => s.Name.ToLower() == service.ToLower());
        }

        public override string CreateUrl(string serviceName, string groupName)
        {
            var url = string.Empty;
            var service = GetService(groupName, serviceName);
            var server = CurrentServer;
            if (service != null && server != null)
            {
                url = ConstructUrl(server.SSL, server.FQDN, service.URL, groupName);
            }
            return url;
        }
    }
}

namespace Ralbebex.Mobile.Core.Messages
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Xml.Serialization;

    public abstract class SyncResponseServerMetaDataBase
    {
        private SyncResponseServer _CurrentServer;

        [XmlElement("Servers", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SyncResponseServers Servers { get; set; }

        [XmlIgnore]
        public SyncResponseServer CurrentServer
        {
            get => _CurrentServer = _CurrentServer ?? FindServer(server => server.Default == "1") ??
                               this.Servers?.Server?.FirstOrDefault();
            private set => _CurrentServer = value;
        }

        private SyncResponseServer FindServer(Func<SyncResponseServer, bool> criteria)
        {
            return this.Servers?.Server?.FirstOrDefault(criteria);
        }

        protected string ConstructUrl(string ssl, string fqdn, string endpoint, string serviceGroup = null)
        {
            var protocol = ssl == "1" ? "https://" : "http://";
            var group = !string.IsNullOrEmpty(serviceGroup) ? serviceGroup.TrimStart('/')+"/" : string.Empty;

            return $"{protocol}{fqdn}/{group}{endpoint.TrimStart('/')}";
        }

        public abstract string CreateUrl(string serviceName, string groupName = null);

        public void ChangeServer()
        {
            if (CurrentServer != null)
            {
                CurrentServer.IsBroken = true;
                var server = FindServer(s => s.IsBroken == false);
                if (server == null)
                {
                    Servers?.Server?.ForEach(s => s.IsBroken = false);
                }
                CurrentServer = server;
            }
        }
    }
}
