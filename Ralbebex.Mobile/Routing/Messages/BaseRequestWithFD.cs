/*
 * Adds form field data to a base request and keeps the request's timestamps in step with that
 * data.
 */
namespace Ralbebex.Mobile.Routing.Messages
{
	using System.Collections.Generic;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using Ralbebex.Mobile.Communication.Enums;
	using Ralbebex.Mobile.Communication.Messages;
	using Ralbebex.Mobile.Routing.Utils;


	/// <summary>
	/// Message definition that has required date and time elements from sending a form
	/// </summary>
	public class BaseRequestWithFD : BaseRequest
	{
		/// <summary>
		/// A backing field is needed because the setter has side effects on the stamps.
		/// </summary>
		private List<MessageFieldDatasElement> _fieldData;

		[XmlAttribute]
		public string FDTStamp { get; set; }

		public BaseRequestWithFD(Commands cmd) : base(cmd)
		{ }

		[XmlElement("FieldData", Form = XmlSchemaForm.Unqualified)]
		public List<MessageFieldDatasElement> FieldData
		{
			get { return this._fieldData; }

			// Each assignment rederives both stamps: DateTimeUtility returns FDTStamp and a new
			// TStamp from the current TStamp and the list. Setting TStamp afterwards replaces the
			// derived value.
			set
			{
				this._fieldData = value;
				var (fdTStamp, tStamp) = DateTimeUtility.SetTStampFromFieldData(TStamp, value);
				FDTStamp = fdTStamp;
				TStamp = tStamp;
			}
		}
	}
}
