/*
 * A profile entry that adds a FieldData payload to the fields inherited from ProfileResponse.
 */
using System.Xml.Serialization;
using Ralbebex.Mobile.FieldData.Xml;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Communication.Messages {
	public class FieldDataProfile : ProfileResponse {
        public FieldDataXml FieldData { get; set; }
	}
}
