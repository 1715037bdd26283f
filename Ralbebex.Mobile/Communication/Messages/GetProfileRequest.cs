/*
 * Builds the MLW request for the GetProfile command. Its Profiles array is written as one Profile
 * element per entry, each with Name, Value and TStamp children.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Communication.Messages
{
    /// <remarks/>
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(ElementName = "MLW", IsNullable = false)]
    public class GetProfileRequest : BaseRequest
    {
        /// <remarks/>
        [XmlArrayItemAttribute("Profile")]
        public Profile[] Profiles { get; set; }

        public GetProfileRequest()
            : base(Commands.GetProfile)
        {
            // Overwrites the driver id that InitRequest stored, which leaves the Id attribute
            // empty.
            Id = "";
        }
    }

    public class Profile
    {
        [XmlElement("Name")]
        public string TypeStr { get; set; }

        /// <summary>
        /// Not serialized itself. Setting it stores the enum member's name in TypeStr, which
        /// becomes the Name element, and reading it parses that text back.
        /// </summary>
        [XmlIgnore]
        public ProfileType Type { get => EnumUtil.Parse<ProfileType>(TypeStr); set => TypeStr = value.ToString(); }

        [XmlElement]
        public string Value { get; set; }

        [XmlElement]
        public string TStamp { get; set; }
    }
}
