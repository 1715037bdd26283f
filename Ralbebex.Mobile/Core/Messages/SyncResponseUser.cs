/*
 * Describes one user from a User element, with id, name, password text and two capability flags as
 * attributes, and sorts users by their Id attribute.
 */
using System;
namespace Ralbebex.Mobile.Core.Messages
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="User", IsNullable=false)]
    public partial class SyncResponseUser : IComparable
    {
        [System.Xml.Serialization.XmlAttributeAttribute("Id")]
        public string UserId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name { get; set; }

        /// <summary>
        /// Holds the attribute text exactly as received; nothing here hashes or checks it.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Password { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool CanService { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool CanReceive { get; set; }
    
        public int CompareTo(object obj)
        {
            var item = obj as SyncResponseUser;
            if (item != null)
            {
                // Culture-sensitive string comparison of ids; null or a non-user argument throws
                // ArgumentException.
                return this.UserId.CompareTo(item.UserId);
            }
            else
            {
                throw new ArgumentException("not supported (User)");
            }
        }
    }
}
