/*
 * Simulates a server for demo mode: PublishDemoResponse parses the command from each request,
 * optionally waits, and hands the serialized request body to a per-command builder. Each builder
 * either makes a canned reply inline or loads a named XML file through the base class's
 * PublishDemoData, and sends the reply body through PublishEvent. The scan-route builder keeps a
 * per-instance map, so a job key answers the same way on every later request. A demo file
 * scheduled on DemoService for the next poll is used once and then cleared. Text-message and
 * end-of-trip replies run on background tasks after a delay.
 */
#region Namespaces

using GARVEVEX.Foundation.Core.Xml;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Helpers;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Messages;
using System.Text.RegularExpressions;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Utils;
using System.Xml.Serialization;
using Logger = GARVEVEX.Foundation.Core.Logging.HighPerfLogger;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Core.Messages;

using Ralbebex.Mobile.Routing.Messages;
#endregion

namespace Ralbebex.Mobile.Communication.Demo.Services
{

	#region WGlnDemoCommunicator

	/// <summary>
	/// This is the GLN implementation of the ICommuicator.
	/// </summary>
	public class WGlnDemoCommunicator : DemoBaseCommunicator, ICommunicator
		{
		/// <summary>
		/// Milliseconds waited before most replies and before TripComplete is raised in 2020 mode.
		/// </summary>
		private const int DEMO_RESP_DELAY_MSECS	   = 250;
		private const string DEMO_CONFIG_FILE_NAME = "AdminConfig.xml";
		private const string DEMO_ROUTE_FILE_NAME	   = "Route.xml";
		private const string DEMO_FIELDDATA_FILE_NAME	   = "FD.xml";
		/// <summary>
		/// Desc values sent back for jobs reported as not OK; any other job gets a null Desc and OK
		/// status.
		/// </summary>
		private const string ORDER_ASSIGNED_RESP		   = "Order already assigned to Route Route-123, Truck Truck-456, Driver Driver-789";
		private const string ORDER_NOT_FOUND_RESP		   = "Order not found";

		/// <summary>
		/// A mapping of order number or AssignedDevice ID to scan route status description.  This saves the last used
		/// status, if the key does not exist a new value is added.
		/// </summary>
		private Dictionary<string, string> scanRouteOrderMap = new Dictionary<string, string>();

		/// <summary>
		/// The list of valid wire response descriptions for scan route.
		/// </summary>
		private static string[] scanRouteDescList = { null, null, ORDER_NOT_FOUND_RESP, ORDER_ASSIGNED_RESP };

		/// <summary>
		/// Scan route errors that will simulate demo response errors.
		/// error1 - always returns ItemNotInScanRouteJobResponse + NotOK
		/// error2 - always returns NoActiveTruckInScanRouteResponse
		/// error3 - always returns SubmitScanRouteErrorResponse
		/// error4 - removes the order from the response.
		/// </summary>
		private const int SCAN_ROUTE_ERROR_NOT_OK		= 1;
		private const int SCAN_ROUTE_ERROR_NO_TRUCK	= 2;
		private const int SCAN_ROUTE_ERROR_SUBMIT		= 3;
		private const int SCAN_ROUTE_ERROR_MISSING		= 4;
		/// <summary>
		/// Matches a whole job key from error1 to error4; keys are lower-cased first, so ERROR2
		/// matches too, while error5 or error12 do not.
		/// </summary>
		private static readonly Regex scanRouteError	= new Regex(@"^error([1-4])$");

		/// <summary>
		/// Simple response message that is used to serialize a message for 
		/// all type of poll requests
		/// </summary>
		[XmlRoot("wGlnResponse")]
		public class DemoPollResponse : IResponse
			{
			/// <summary>
			/// Each property is written as an attribute on the wGlnResponse root element, not as a
			/// child element.
			/// </summary>
			[XmlAttribute]
			public string OrgId
				{
				get;
				set;
				}

			[XmlAttribute]
			public string Res
				{
				get;
				set;
				}

			[XmlAttribute]
			public string Type
				{
				get;
				set;
				}

			[XmlAttribute]
			public string TStamp
				{
				get;
				set;
				}
			}

		/// <summary>
		/// Raised only by the end-of-trip handler in 2020 mode, on a background task after the demo
		/// delay.
		/// </summary>
		[Publishes( "TripCompleted" )]
		public event EventHandler TripComplete;

		#region protected

		protected override string DemoLogName
			{
			get
				{
				return "WGlnDemoComm";
				}
			}

		protected override async Task PublishDemoResponse<TReq>( TReq request, string body )
			{
			// Commands with no case in the switch below still pass through the delay and then
			// publish nothing.
			Commands cmd = CommandsUtil.Parse( request.Cmd );

			// Don't delay in 2020 mode
			if ( Config.Is2020Mode && cmd != Commands.CMD_MSG_DEVICE_CONNECT && cmd != Commands.CMD_MSG_SYNC )
				;
			else
				await Task.Delay( DEMO_RESP_DELAY_MSECS );

			switch ( cmd )
				{
				case Commands.CMD_MSG_LOGIN:
					await PublishLoginResp( cmd, body );
					break;

				case Commands.CMD_MSG_LOGOUT:
					PublishLogoutResp( cmd, body );
					break;

				case Commands.CMD_MSG_DEVICE_CONNECT:
					PublishDeviceConnectResp( cmd, body );
					break;

				case Commands.CMD_MSG_SYNC:
					PublishSyncResp( cmd, body );
					break;

				case Commands.CMD_MSG_GETPROFILE:
					await PublishProfileResp( cmd, body );
					break;

				case Commands.CMD_MSG_REQUESTROUTE:
					await PublishRequestRouteResp( cmd, body );
					break;

				case Commands.CMD_MSG_POLL:
					await PublishPollResp( cmd, body );
					break;

				case Commands.CMD_MSG_ENDOFTRIP:
					PublishEndofTripResp( cmd, body );
					break;

				case Commands.CMD_MSG_ROUTE_VERIFY:
					PublishRouteVerifyResp( cmd, body );
					break;

				case Commands.CMD_MSG_TEXT_MESSAGE:
					PublishTextMessageResponse( cmd, body );
					break;

				case Commands.CMD_MSG_SCAN_ROUTE_SUBMIT_JOB:
					PublishScanRouteResp( cmd, body );
					break;

				case Commands.CMD_MSG_SCAN_ROUTE_JOB:
					PublishScanRouteResp( cmd, body );
					break;

				case Commands.CMD_MSG_STOP_RESEQUENCE:
					PublishStopResequenceResponse( cmd, body );
					break;

				case Commands.CMD_MSG_VERIFY_PHONE_NUMBER:
					PublishVerifyPhoneNumberResponse( cmd, body );
					break;

				default:
					break;
				}
			}

		private void PublishScanRouteResp( Commands cmd, string body )
			{
			ScanRouteSubmitRequest req = Serializer.Deserialize<ScanRouteSubmitRequest>( body );

			int scanRouteErrorCode = 0;

			List<ScanRouteJobResponseElement> jobsResp = new List<ScanRouteJobResponseElement>();

			foreach ( ScanRouteJobRequestElement job in req.Jobs )
				{
				string desc = null;

				// A key seen before reuses its stored desc, so its status stays the same across
				// requests.
				if ( this.scanRouteOrderMap.ContainsKey( job.Key ) )
					desc = this.scanRouteOrderMap[ job.Key ];
				else
					{
					// New keys rotate through the four descs by map size: with an empty map the
					// 1st new key gets index 0 (OK), the 2nd gets 1 (OK), the 3rd gets "Order not
					// found", the 4th gets "already assigned", and the 5th wraps back to 0.
					int index = this.scanRouteOrderMap.Count() % scanRouteDescList.Count();
					desc = scanRouteDescList[ index ];
					this.scanRouteOrderMap.Add( job.Key, desc );
					}

				// An errorN key overrides its desc with "Order not found", but the rotated value
				// is still what is stored in the map. The error code is not reset per job, so the
				// last matching key sets the code.
				Match m = scanRouteError.Match( job.Key.ToLower() );

				if ( m.Success )
					{
					scanRouteErrorCode = int.Parse( m.Groups[ 1 ].Value );
					desc = ORDER_NOT_FOUND_RESP;
					}

				// Once error4 has been seen, that job and every job after it in the request are
				// left out. Jobs added earlier stay in the response.
				if ( scanRouteErrorCode != SCAN_ROUTE_ERROR_MISSING )
					{
					jobsResp.Add(
						new ScanRouteJobResponseElement()
							{
							Key = job.Key,
							Status = ( desc == null ) ? ScanRouteJobStatus.OK : ScanRouteJobStatus.NOT_OK,
							Desc = desc
							} );
					}
				}

			string wireRes = WGlnCommHelper.RESP_OK;

			// For a scan-route job request, error2 replaces the wire result with the no-truck
			// code, and error3 keeps the OK result but marks every listed job not OK as already
			// assigned. Error1 turns the result to NOT_OK only for the submit command.
			if ( cmd == Commands.CMD_MSG_SCAN_ROUTE_JOB )
				{
				if ( scanRouteErrorCode == SCAN_ROUTE_ERROR_NO_TRUCK )
					wireRes = WirelessResponseCodes.RES_ERROR_NO_TRUCK_IN_SCAN_ROUTE.ToIntString();
				else if ( scanRouteErrorCode == SCAN_ROUTE_ERROR_SUBMIT )
					{
					jobsResp.ForEach(
						o =>
							{
							o.Status = ScanRouteJobStatus.NOT_OK;
							o.Desc = ORDER_ASSIGNED_RESP;
							} );
					}
				}
			else if ( scanRouteErrorCode == SCAN_ROUTE_ERROR_NOT_OK )
					wireRes = WGlnCommHelper.RESP_NOT_OK;

			ScanRouteResponse resp = new ScanRouteResponse()
				{
				Type = cmd.ToIntString(),
				GroupId = DEMO_GROUP_ID,
				OrgId = DEMO_ORG_ID,
				Res = wireRes,
				Jobs = jobsResp
				};

			this.PublishEvent( cmd, body, resp.SerializeBody() );
			}

		private void PublishStopResequenceResponse( Commands cmd, string body )
			{
			BaseResponse resp = new BaseResponse()
				{
				TStamp = DateTimeUtil.UtcNowString(),
				Res = WGlnCommHelper.RESP_OK,
				Type = cmd.ToIntString(),
				OrgId = DEMO_ORG_ID,
				};

			this.PublishEvent( cmd, body, resp.SerializeBody() );
			}

		private void PublishVerifyPhoneNumberResponse( Commands cmd, string body )
			{
			// The result is OK only for one fixed phone number or one fixed secret code; every
			// other request gets NOT_OK.
			VerifyPhoneNumberRequest req = Serializer.Deserialize<VerifyPhoneNumberRequest>( body );

			// Special case Demo response for a specific number or secret code.
			VerifyPhoneNumberResponse resp = new VerifyPhoneNumberResponse()
				{
				TStamp = DateTimeUtil.UtcNowString(),
				Res = (req.PhoneNumber == "+15550100123" || req.SecretCode == "000000") ? WGlnCommHelper.RESP_OK : WGlnCommHelper.RESP_NOT_OK,
				Type = cmd.ToIntString(),
				OrgId = DEMO_ORG_ID
				};

			this.PublishEvent( cmd, body, resp.SerializeBody() );
			}

		#region IWGlnCommunicator

		/// <summary>
		/// Validate the response is valid.
		/// </summary>
		/// <param name="response"></param>
		/// <param name="command"></param>
		public virtual bool ValidateResponse( IResponse response, Commands command )
			{
			// Both interface methods hand off to WGlnCommHelper, so the demo checks and processes
			// responses the same way WGlnCommHelper does for any other caller.
			return WGlnCommHelper.IsValidResponse( response, command );
			}

		/// <summary>
		/// Process the response and return true if it was processed
		/// </summary>
		/// <typeparam name="W"></typeparam>
		/// <param name="responseBody"></param>
		/// <param name="command"></param>
		/// <returns></returns>
		public virtual bool ProcessResponse<W>( string responseBody, Commands command ) where W : IResponse
			{
			return WGlnCommHelper.ProcessResponseBody<W>( responseBody, command );
			}

		#endregion

		#region Demo publish functions

		private async Task PublishRequestRouteResp( Commands cmd, string requestBody )
			{
			// Route and field data go out as two separate events, the route file first, each
			// awaited before the next.
			await PublishDemoData( cmd, requestBody, DEMO_ROUTE_FILE_NAME );
			await PublishDemoData( cmd, requestBody, DEMO_FIELDDATA_FILE_NAME );
			}

		private async Task PublishProfileResp( Commands cmd, string requestBody )
			{
			GetProfileRequest profileRequestMsg = Serializer.Deserialize<GetProfileRequest>( requestBody );

			// Only return demo data for field data
			if ( profileRequestMsg.Profiles.Any( p => p.Type == ProfileType.FieldData ) )
				{
				await PublishDemoData( cmd, requestBody, DEMO_FIELDDATA_FILE_NAME );
				}
			}

		private async Task PublishPollResp( Commands cmd, string requestBody )
			{
			// Publish requested response
			if ( !string.IsNullOrEmpty( DemoService.ScheduleForNextPoll ) )
				{
				await PublishDemoData( cmd, requestBody, DemoService.ScheduleForNextPoll );
				DemoService.ScheduleForNextPoll = null;
				}
			// Publish blank response
			else
				{
				PublishEvent( cmd, requestBody, BuildPollResponse( cmd.ToIntString() ) );
				}
			}

		private void PublishEndofTripResp( Commands cmd, string requestBody )
			{
			// Outside 2020 mode, end of trip publishes nothing. Even in 2020 mode no reply event
			// is sent, only TripComplete, and the caller does not wait for the background task.
			if ( Config.Is2020Mode )
				{
				Task.Run( async () =>
				{
					await Task.Delay( DEMO_RESP_DELAY_MSECS );
					EventUtil.PublishEvent( this, TripComplete );
				} );
				}
			}


		private void PublishRouteVerifyResp( Commands cmd, string requestBody )
			{
			RouteVerifyResponse response
				= new RouteVerifyResponse()
					{
					Res = WGlnCommHelper.RESP_OK,
					GroupId = DEMO_GROUP_ID,
					OrgId = DEMO_ORG_ID,
					TStamp = DateTimeUtil.UtcNowString(),
					Type = cmd.ToIntString()
					};

			PublishEvent( cmd, requestBody, response.SerializeBody() );
			}

		private void PublishDeviceConnectResp( Commands cmd, string requestBody )
			{
			DeviceConnectResponse deviceConnectResponse
				= new DeviceConnectResponse()
					{
					Res = WGlnCommHelper.RESP_OK,
					DevId = "DemoDevice",
					GroupId = DEMO_GROUP_ID, 
					GroupName = "Test Group",
					OrgId = DEMO_ORG_ID,
					TStamp = DateTimeUtil.UtcNowString(),
					Type = cmd.ToIntString()
					};

			PublishEvent( cmd, requestBody, deviceConnectResponse.SerializeBody() );
			}

		private async Task PublishLoginResp( Commands cmd, string requestBody )
			{
			await PublishDemoData( cmd, requestBody, DEMO_CONFIG_FILE_NAME );
			}

		private void PublishLogoutResp( Commands cmd, string requestBody )
			{
			LogoutResponse logoutDeviceResponse
				= new LogoutResponse()
					{
					Res = WGlnCommHelper.RESP_OK,
					GroupId = Config.DeviceInfo.GroupId,
					OrgId = Config.DeviceInfo.OrgId,
					TStamp = DateTimeUtil.UtcNowString(),
					Type = cmd.ToIntString()
					};

			PublishEvent( cmd, requestBody, logoutDeviceResponse.SerializeBody() );
			}

		private void PublishSyncResp( Commands cmd, string requestBody )
			{
			SyncResponse syncResponse
			= new SyncResponse()
				{
				Res = WGlnCommHelper.RESP_OK_MSG_ATTACHED,
				OrgId = DEMO_ORG_ID,
				Type = cmd.ToIntString(),
				TStamp = DateTimeUtil.UtcNowString(),

				Cfg = new SyncResponseCfg()
					{
					TStamp = DateTimeUtil.UtcNowString(),
					appMode = ( ( int ) Config.ApplicationInfo.ApplicationMode ).ToString()
					},

				ServerMetaData = new SyncResponseServerMetaData()
					{
					Servers = new SyncResponseServers()
						{
						Server = new List<SyncResponseServer>
							{
							new SyncResponseServer()
								{
								Default = "1",
								FQDN = "demo-server.example",
								Name = "demo",
								SSL = "0"
								}
							}
						},
					Services = new SyncResponseServices()
						{
						Service = new SyncResponseService[]
							{
							new SyncResponseService() { Name = "demo service", URL = "dem0/url" }
							}
						}
					},

				MasterData = new SyncResponseMasterData() { }
				};

			PublishEvent( cmd, requestBody, syncResponse.SerializeBody() );
			}

		private void PublishTextMessageResponse( Commands cmd, string request )
			{
			// Runs on a background task, so the caller returns at once and the reply arrives later
			// through PublishEvent.
			Task.Run( async () =>
			{
					// See If a delay is provided
					TextMessageRequest req = Serializer.Deserialize<TextMessageRequest>( request );

				int delaySec = 0;

					// Use anything that parses to an int as a delay before sending the response
					if ( !int.TryParse( req.Text, out delaySec ) )
						delaySec = 10;
					await Task.Delay( delaySec * 1000 );

					TextMessageResponse resp = new TextMessageResponse()
				{
					MlText = new MLTextElement()
						{
						DriverKey = req.Id,
						OrgId = req.OrgId,
						TStamp = DateTimeUtil.UtcNowString(),
						Subject = "Subject",
						Body = string.Format( "{0}_Response", req.Text )
						}
					};

				this.PublishEvent( cmd, request, resp.SerializeBody() );
				} );
			}

		#endregion // publish

		#endregion // protected

		#region Demo building helper functions

		/// <summary>
		/// Create an error response based on the file name
		/// </summary>
		/// <param name="cmd"></param>
		/// <param name="demoFilename"></param>
		/// <returns></returns>
		protected override string BuildErrorResponse( Commands cmd, string demoFilename )
			{
			// Login failures yield an empty LoginResponse, and a missing route file an empty
			// RequestRouteResponse. Only the route file is special-cased here, so a failed
			// field-data load for the same command goes to the base builder.
			if ( cmd == Commands.CMD_MSG_LOGIN )
				return SerializeResp<LoginResponse>( cmd, new LoginResponse() );
			if ( cmd == Commands.CMD_MSG_REQUESTROUTE && demoFilename == DEMO_ROUTE_FILE_NAME )
				return SerializeResp<RequestRouteResponse>( cmd, new RequestRouteResponse() );
			else
				return base.BuildErrorResponse( cmd, demoFilename );
			}

		/// <summary>
		/// Builds the deferred response from various poll messages
		/// </summary>
		/// <param name="cmd"></param>
		/// <returns></returns>
		public string BuildPollResponse( string cmd )
			{
			// Used for polls when no demo file is scheduled. It carries only type, time, the
			// configured org id and an OK result.
			DemoPollResponse demoPollResp
				= new DemoPollResponse()
					{
					Type = cmd,
					TStamp = DateTimeUtil.UtcNowString(),
					OrgId = Config.DeviceInfo.OrgId,
					Res = WGlnCommHelper.RESP_OK
					};

			return demoPollResp.SerializeBody<DemoPollResponse>();
			}

		/// <summary>
		/// The demo keeps no send history, so these members always return null, the default date,
		/// or the unknown command.
		/// </summary>
		public long? Latency
			{
			get
				{
				return null;
				}
			}

		public int? MessageQueueCount
			{
			get
				{
				return null;
				}
			}

		public DateTime LastSendTime
			{
			get
				{
				return default(DateTime);
				}
			}

		public Commands LastCommand
			{
			get
				{
				return Commands.CMD_MSG_UNKNOWN;
				}
			}
		
		#endregion // Demo building helper functions
		}

	#endregion // WGlnDemoCommunicator

	/// <summary>
	/// Status of one job in a scan-route reply: 0 is OK, anything else is not.
	/// </summary>
	internal static class ScanRouteJobStatus
		{
		/// <summary>
		/// Written into each job's Status by the scan-route builder, which picks OK only when the
		/// job's desc is null.
		/// </summary>
		public const int OK = 0;
		public const int NOT_OK = 1;
		}
	}
