/*
 * Builds the field data request under MLW with Commands.FieldData.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Routing.Messages
{
  [DebuggerStepThrough]
  [XmlType(AnonymousType = true)]
  [XmlRoot(ElementName = "MLW", IsNullable = false)]
  public class FieldDataRequest : BaseRouteRequestWithFD
  {
    public FieldDataRequest() : base(Commands.FieldData)
    {
      // Seeds FieldData with one empty element so that FD has something to return right after
      // construction.
      FieldData = new List<MessageFieldDatasElement> { new MessageFieldDatasElement() };
    }

    /// <summary>
    /// Indexes FieldData[0] directly; if FieldData is replaced with an empty list, this throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public MessageFieldDatasElement FD => FieldData[0];
  }
}
