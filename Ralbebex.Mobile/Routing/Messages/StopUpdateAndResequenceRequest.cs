/*
 * Stop update that also carries StopIndex sequence entries. Its parameterless constructor uses
 * Commands.UNKNOWN, so subclasses such as the ungroup request supply the real command.
 */
namespace Ralbebex.Mobile.Routing.Messages
{
	using Ralbebex.Mobile.Communication.Enums;
	using System.Xml.Serialization;
	using System.Collections.Generic;

	/// <remarks/>
	[XmlRoot("MLW")]
	public class StopUpdateAndResequenceRequest : StopUpdateRequest, IStopResequenceRequest
	{
        public StopUpdateAndResequenceRequest(Commands cmd)
            : base(cmd)
        {
        }

        public StopUpdateAndResequenceRequest()
            : base(Commands.UNKNOWN)
        {

        }


        public List<StopIndex> StopIndices { get; set; }
    }
}
