using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Interfaces;

namespace Ralbebex.Mobile.Communication.Messages
{
    /// <summary>
    /// A request to upload a JPEG image
    /// </summary>
	public class UploadImageRequest : IRequest
    {
		/// <summary>
		/// The command is fixed, so this request always reports the V4 upload code as its decimal
		/// string.
		/// </summary>
		public string Cmd => CommandsUtil.ToIntString(Commands.UploadImageMedia);

		public string ImageId { get; set; }

		/// <summary>
		/// Raw image bytes; this type has no XML attributes, so it is not shaped for the XML body
		/// path.
		/// </summary>
		public byte[] Content { get; set; }

		public int RetryCount { get; set; }
    }
}
