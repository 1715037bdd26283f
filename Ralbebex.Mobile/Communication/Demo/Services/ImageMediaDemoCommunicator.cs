/*
 * Handles image-media sends in demo mode. Each immediate send, with or without a token, logs the
 * call, publishes an ImageMedia event with empty request and response bodies, and reports success
 * at once without reading the request or the token.
 */
using Ralbebex.Mobile.Communication.Interfaces;
using System.Threading;
using System.Threading.Tasks;

namespace Ralbebex.Mobile.Communication.Demo.Services
{

	public class ImageMediaDemoCommunicator : DemoBaseCommunicator, IImageMediaCommunicator
	{
		protected override string DemoLogName { get { return "ImageMediaDemoComm"; } }

		public Task<bool> SendMessageImmediately<TReq>(TReq request) where TReq : IRequest
		{
			return SendMessageImmediately(request, CancellationToken.None);
		}

		public Task<bool> SendMessageImmediately<TReq>(TReq request, CancellationToken token) where TReq : IRequest
		{
            LogInfo("SendMessageImmediately");
            PublishEvent(Enums.Commands.ImageMedia, string.Empty, string.Empty);
            
			return Task.FromResult(true);
		}
	}
}
