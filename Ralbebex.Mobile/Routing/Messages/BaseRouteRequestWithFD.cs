/*
 * Forms a route request that also carries form field data. As in BaseRequestWithFD, each
 * assignment of FieldData rederives FDTStamp and TStamp through DateTimeUtility.
 */
using System.Xml.Schema;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Routing.Utils;
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Communication.Messages;

namespace Ralbebex.Mobile.Routing.Messages
{
	/// <summary>
	/// Message definition that has required date and time elements from sending a form
	/// </summary>
	public class BaseRouteRequestWithFD : BaseRouteRequest
	{
		private List<MessageFieldDatasElement> _fieldData;

		[XmlAttribute]
		public string FDTStamp { get; set; }

		/// <summary>
		/// The base constructor has already filled GPS and RouteId before any field data is
		/// assigned.
		/// </summary>
		public BaseRouteRequestWithFD(Commands cmd) : base(cmd)
		{
		}

		[XmlElement("FieldData", Form = XmlSchemaForm.Unqualified)]
		public List<MessageFieldDatasElement> FieldData
		{
			get { return _fieldData; }
			// The stamps are computed from the TStamp current at the moment of assignment. The
			// order in which TStamp and FieldData are set therefore decides the final TStamp.
			set
			{
				_fieldData = value;
				var (fdTStamp, tStamp) = DateTimeUtility.SetTStampFromFieldData(TStamp, value);
				FDTStamp = fdTStamp;
				TStamp = tStamp;
			}
		}
	}
}
