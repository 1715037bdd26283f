/*
 * Builds the MLW request for the Image command, sending one captured image as a nested Image
 * element with the route id on the root. The image content is the element's text. Its capture
 * metadata, field-data ownership attributes and stop-photo flag are attributes of that element.
 */
using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Core.Messages;

namespace Ralbebex.Mobile.Communication.Messages
{
    [XmlType(AnonymousType=true)]
    [XmlRoot("MLW")]
    public class ImageRequest : BaseRequest
    {
        public ImageRequest() : base(Commands.Image)
        {
        }

        [XmlAttribute()]
        public string RouteId { get; set; }

        [XmlElement()]
        public ImageElement Image { get; set; }
    }

    public class ImageElement : FieldDataElementBase
    {
        [XmlAttribute("ImageTID")]
        public string ImageId { get; set; }
        
        [XmlText()]
        public string HexImage { get; set; }

        [XmlAttribute()]
        public string StopId { get; set; }

        [XmlAttribute("FId")]
        public string FieldId { get; set; }

        [XmlAttribute()]
        public string Label { get; set; }

        [XmlAttribute("TStamp")]
        public string CaptureTime { get; set; }

        [XmlIgnore]
        public bool IsStopPhoto { get; set; }

        /// <summary>
        /// XML form of IsStopPhoto, converted with BoolToXmlTrueOrNull on write and ToBool on read.
        /// A null result is left out of the element.
        /// </summary>
        [XmlAttribute("IsStopPhoto")]
        public string IsStopPhotoStr 
        { 
            get => IsStopPhoto.BoolToXmlTrueOrNull(); 
            set => IsStopPhoto = value.ToBool(); 
        }
    }
}
