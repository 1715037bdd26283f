/*
 * Deserializes a reply whose Profiles array holds entries of a ProfileResponse subclass chosen by
 * the caller, so each profile type can add elements beyond Name.
 */
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Communication.Messages
{
    /// <remarks/>
    public class GetProfileResponse<T> : BaseResponse where T : ProfileResponse
    {
        /// <remarks/>
        [XmlArrayItemAttribute("Profile")]
        public T[] Profiles { get; set; }
    }

    public class ProfileResponse
    {
        [XmlElement]
        public string Name { get; set; }
    }
}
