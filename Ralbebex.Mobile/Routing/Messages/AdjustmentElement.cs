/*
 * Holds one measure adjustment as XML attributes: an integer value, reason id and note,
 * disposition id, and a void flag.
 */
using System.Xml.Serialization;
using Ralbebex.Mobile.Routing.MessageBuilders;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Routing.Messages
{
	public class AdjustmentElement
	{
		[XmlAttribute(DataType = "int")]
		public int Value { get; set; }

		[XmlAttribute]
		public string ReasonId { get; set; }

		[XmlAttribute]
		public string ReasonNote { get; set; }

		[XmlAttribute]
		public string DispositionId { get; set; }

		[XmlIgnore]
		public bool IsVoid { get; set; } = false;

		/// <summary>
		/// Bridges the bool to the string attribute the serializer writes. When the getter returns
		/// null, XmlSerializer leaves the IsVoid attribute out.
		/// </summary>
		[XmlAttribute("IsVoid")]
		public string IsVoidStr
		{
			get => IsVoid.BoolToXmlTrueOrNull();
			set => IsVoid = value.ToBool();
		}
	}
}
