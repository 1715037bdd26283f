/*
 * Pairs a vehicle VIN with Geotab, or unpairs it, for the current driver. A URL template from
 * configuration is parsed for @sso placeholders; each one is resolved from driver and sign-on data
 * into StringDictionary, and the substituted text is sent through the Geotab REST communicator.
 * The reply's status code and XML body are mapped to published events: results go out on
 * GeotabVinSyncResponseReceived, and failures go out as pre-sync or skip errors with localized
 * text. CurrentVin holds the VIN during a request and is cleared on error paths and after an
 * unpair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Rest.Entities.GeotabErrorResponse;
using Ralbebex.Mobile.Communication.Rest.Entities.GeotabResponse;
using Ralbebex.Mobile.Communication.Rest.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Xml;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Scripts;
using Unity;

namespace Ralbebex.Mobile.Communication.Rest.Services
{
    public class GeotabVinSyncService : IGeotabVinSyncService
    {
        #region Dependencies

        [Dependency]
        public IConfiguration Config { get; set; }

        [Dependency]
        public ILoggerService Logger { get; set; }

        [Dependency]
        public IEventUtil EventUtil { get; set; }

        [Dependency]
        public ILocalizationService Localization { get; set; }

        [Publishes("GeotabVinPreSyncError")]
        public event EventHandler<GeotabVinPreSyncEventArgs> GeotabVinPreSyncError;

        /// <summary>
        /// Raised for failures that cannot be cancelled: template resolution errors and errors
        /// reported by the server.
        /// </summary>
        [Publishes("GeotabSkipVinSync")]
        public event EventHandler<GeotabVinPreSyncEventArgs> GeotabSkipVinSyncError;

        [Publishes("GeotabVinSyncResponseReceived")]
        public event EventHandler<GeotabVinSyncEventArgs> GeotabVinSyncResponseReceived;

        #endregion

        #region Public Variables

        public string CurrentVin { get; set; }

        #endregion

        #region Protected Variables

        protected string VinSyncUrl { get => Config.GeotabVinSyncUrl; }

        private ConditionExpressionHelper ConditionHelper { get => Resolver.Resolve<ConditionExpressionHelper>(); }
        #endregion

        #region Private/Internal Variables

        private Dictionary<string, string> StringDictionary;

        /// <summary>
        /// Only UnpairGeotabVin sets this; it runs at the end of the request and removes itself
        /// after clearing CurrentVin.
        /// </summary>
        private Action OnComplete { get; set; }

        /// <summary>
        /// Serves both as the error text for a 401 reply and as the keyword that
        /// ProcessErrorMessage matches to pick the authorization message.
        /// </summary>
        private const string AUTH = "Authorization";

        #endregion


        public async Task PairGeotabVin(string vin)
        {
            Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_GEOTAB);
            try
            {
                CurrentVin = vin;
                // An exception while the request is built, such as a repeated placeholder, lands
                // in the catch below as a cannot-sync error.
                await SendRequest(GenerateGeotabRequest());
            }
            catch (Exception ex)
            {
                HandleGeotabPresyncException(ex);
            }
            finally
            {
                OnComplete?.Invoke();
            }
        }

        public async Task UnpairGeotabVin(string vin)
        {
            try
            {
                Resolver.Resolve<ISsoAuthTicketService>().RetrieveInfoFromDb();
                // Installed before sending, so the finally block in SendRequest clears CurrentVin
                // once the unpair request ends, whatever its outcome.
                OnComplete = () =>
                {
                    CurrentVin = null;
                    OnComplete = null;
                };
                await SendRequest(GenerateGeotabRequest(true));
            }
            catch (Exception ex)
            {
                HandleGeotabPresyncException(ex);
            }
        }

        private async Task SendRequest(GeotabVinRequest request)
        {
            try
            {
                // A remaining @sso marker means a placeholder was not substituted, as happens when
                // ParseUrlToDictionary stops on an unresolved value; the request is then not sent.
                if (request.RequestBody.Contains("@sso"))
                {
                    return;
                }
                HttpResponseMessage response = await Resolver.Resolve<IRestGeotabCommunicator>().SendRestHttpRequest(request, System.Threading.CancellationToken.None);
                if (response != null)
                {
                    await PublishEventResponse(request, response);
                }
                else
                {
                    HandleCannotSyncMessage(true);
                }
            }
            catch (Exception ex)
            {
                HandleGeotabPresyncException(ex);
            }
            finally
            {
                OnComplete?.Invoke();
            }
        }

        private void HandleGeotabPresyncException(Exception ex)
        {
            HandleCannotSyncMessage(true);
            Logger.Error(ex, "MXL failed to sync VIN with geotab due to : {0}", ex.Message);
        }

        private GeotabVinRequest GenerateGeotabRequest(bool unpair = false)
        {
            // Rebuilds StringDictionary from the configured template on every call, so values from
            // an earlier request never carry over.
            ParseUrlToDictionary();
            if (unpair)
            {
                // Unpairing overrides the resolved user name with (none); HandleResponse later
                // finds this text in the completion log and reports the VIN as unassigned.
                StringDictionary[BuildKey("username")] = "(none)";
            }

            return new GeotabVinRequest
            {
                RequestBody = ReplaceStringsInUrl(VinSyncUrl)
            };
        }

        private string BuildKey(string subKey)
        {
            return "@sso." + subKey;
        }

        private string ReplaceStringsInUrl(string url)
        {
            var ret = url;
            foreach (var kvp in StringDictionary)
            {
                ret = ret.Replace(kvp.Key, kvp.Value);
            }
            return ret;
        }
        private string GetURLValueByKeyName(string expression)
        {
            // Only sso expressions resolve to a value; anything else yields an empty string, which
            // ParseUrlToDictionary treats as a template error.
            if (expression.Contains("sso"))
            {
                var driverOptions = Resolver.Resolve<IDriverOptionsService>().GetDriverOptions();
                return Resolver.Resolve<PropertyExtractor>().GetValueForSso(expression, Config, Resolver.Resolve<ISsoService>(), driverOptions);
            }
            return string.Empty;
        }
        private void ParseUrlToDictionary(string url = "")
        {
            StringDictionary = new Dictionary<string, string>();
            // Each match pairs a run of letters and = signs with a value made of @, letters, _, .
            // or }. For vin=@sso.vin&mode=x, the value @sso.vin is captured, while mode=x falls
            // wholly into DictKey and, with an empty value, is skipped.
            Regex rx = new Regex("(?<DictKey>[A-Z,a-z,\\=]*)(?<DictValue>[@,a-z,A-Z,_,.}]*)([&])?");

            if (string.IsNullOrEmpty(url))
            {
                url = VinSyncUrl;
            }
            // Only the text after the last ? is parsed; with no ? at all, LastIndexOf gives -1 and
            // the whole string is used.
            url = url.Substring(url.LastIndexOf("?") + 1);
            var matches = rx.Matches(url);
            foreach (Match match in matches)
            {
                var dictValue = match.Groups["DictValue"].Value;
                if (!string.IsNullOrEmpty(dictValue))
                {
                    var urlValue = GetURLValueByKeyName(dictValue);
                    if (string.IsNullOrWhiteSpace(urlValue))
                    {
                        // Parsing stops at the first unresolved value and leaves the dictionary
                        // partly filled; the placeholders still in the text then make SendRequest
                        // skip sending.
                        PublishEvent(nameof(LingualString.GeotabVinSync_IncorrectUrlTemplateFormat), false);
                        CurrentVin = String.Empty;
                        return;
                    }
                    if (dictValue == BuildKey("vin"))
                    {
                        // The VIN named in messages comes from this resolved value and replaces
                        // the one passed in.
                        CurrentVin = urlValue;
                    }

                    // Add throws on a repeated placeholder, so a template that names the same
                    // value twice fails the request.
                    StringDictionary.Add(dictValue, urlValue);
                }
            }
        }
        public void HandleCannotSyncMessage(bool cancellable)
        {
            PublishEvent(nameof(LingualString.GeotabVinSync_CannotSyncVin), cancellable);
            CurrentVin = String.Empty;
        }

        private async Task PublishEventResponse(GeotabVinRequest msg, HttpResponseMessage response)
        {
            if (response != null)
            {
                var publishResponse = new GeotabVinSyncEventArgs();
                var strResponse = await response.Content.ReadAsStringAsync();
                publishResponse.ResponseBody = strResponse;
                Logger.Information(LogInfo("Inbound msg:"));
                Logger.Information(publishResponse.ResponseBody);
                switch (response.StatusCode)
                {
                    // 503 and 401 replies are handled from the status code alone; every other
                    // status, error codes included, is judged from the XML body.
                    case HttpStatusCode.ServiceUnavailable:
                        HandleCannotSyncMessage(true);
                        break;
                    case HttpStatusCode.Unauthorized:
                        HandleErrorMessages(AUTH);
                        break;
                    default:
                        string strErrorresponse = string.Empty;
                        // A body without an opening processinglog tag is read as a fault envelope,
                        // cut before any closing processinglog tag; otherwise it is read as a
                        // normal response envelope.
                        if (!publishResponse.ResponseBody.ToLower().Contains("<processinglog>"))
                        {
                            var indexOfErrorMessage = publishResponse.ResponseBody.ToLower().IndexOf("</processinglog>");
                            strErrorresponse = indexOfErrorMessage < 0 ? publishResponse.ResponseBody : publishResponse.ResponseBody.Substring(0, indexOfErrorMessage);
                            HandleResponse(strErrorresponse.Deserialize<Entities.GeotabErrorResponse.Envelope>(), publishResponse);
                        }
                        else
                        {
                            HandleResponse(publishResponse.ResponseBody.Deserialize<Entities.GeotabResponse.Envelope>(), publishResponse);
                        }
                        break;
                }
            }
        }

        private void HandleResponse(Entities.GeotabResponse.Envelope response, GeotabVinSyncEventArgs publishResponse)
        {
            var logs = response.Body.Response.ProcessingLog;
            // The entries are checked in the order error, warning, complete, info, and only the
            // first one present counts. An error publishes a skip event instead; info only logs,
            // so the event goes out without a message.
            if (logs.error != null)
            {
                HandleErrorMessages(logs.error, true);
                return;
            }
            else if (logs.warning != null)
            {
                publishResponse.Message = Resolver.Resolve<ILocalizationService>()
                    .Format(nameof(LingualString.GeotabVinSync_VinAlreadySynced), CurrentVin);
                Logger.Warning(LogInfo("Warning") + logs.warning);
            }
            else if (logs.complete != null)
            {
                #region For UnPairGeotabVin
                 var resString = string.Empty;
                // A completion log containing (none) echoes the user name sent by UnpairGeotabVin,
                // so it is reported as unassigned rather than synced.
                if (logs.complete.Contains("(none)"))
                {
                    resString = nameof(LingualString.GeotabVinSync_VinUnassigned);
                }
                else
                {
                    resString = nameof(LingualString.GeotabVinSync_SyncComplete);
                }
                #endregion

                publishResponse.Message = Resolver.Resolve<ILocalizationService>()
                    .Format(resString, CurrentVin);
                Logger.Information(LogInfo("Complete") + logs.complete);
            }
            else if (logs.info != null)
            {
                Logger.Information(LogInfo("Info") + logs.info?.ToString());
            }
            PublishEvent(publishResponse);
        }

        private void HandleResponse(Entities.GeotabErrorResponse.Envelope response, GeotabVinSyncEventArgs publishResponse)
        {
            var logs = response.Body.Fault.Detail;
            // A fault without an error entry still publishes the response event, with no message
            // set.
            if (logs.error != null)
            {
                HandleErrorMessages(logs.error, true);
            }
            else
            {
                PublishEvent(publishResponse);
            }
        }

        private void HandleErrorMessages(string errorMessage, bool logError = false)
        {
            if (logError)
            {
                Logger.Error(LogInfo("Error") + errorMessage);
            }
            // Always published as not cancellable. ProcessErrorMessage reads CurrentVin before the
            // next line empties it.
            PublishSkipEvent(ProcessErrorMessage(errorMessage), false);
            CurrentVin = String.Empty;
        }

        private string ProcessErrorMessage(string errorMessage)
        {
            // Matching ignores case, uses pairs of keywords and runs in the order below. Example:
            // "Vehicle ABC not found" gives the VIN-not-found text, the AUTH string from a 401
            // reply reaches the authorization branch, and anything unmatched returns the
            // ErrorWhilePairing key name unformatted.
            errorMessage = errorMessage.ToLower();
            string actualMessage = string.Empty;
            if (errorMessage.Contains("vehicle") && errorMessage.Contains("not found"))
            {
                actualMessage = Localization.Format($"{nameof(LingualString.GeotabVinSync_VinNotFoundSyncError)}", CurrentVin);
            }
            else if (errorMessage.Contains("user") && errorMessage.Contains("not defined"))
            {
                actualMessage = Localization.Format(
                    $"{ nameof(LingualString.GeotabVinSync_DriverNotFoundSyncError)}", Config.DeviceInfo.DriverId);
            }
            else if (errorMessage.Contains("not belong") && errorMessage.Contains("org id"))
            {
                actualMessage = Localization.Format(
                    $"{nameof(LingualString.GeotabVinSync_OrgNotFoundSyncError)}", Config.DeviceInfo.DriverId, Config.DeviceInfo.OrgId);
            }
            else if (errorMessage.Contains(AUTH.ToLower()))
            {
                actualMessage = Localization.Format($"{nameof(LingualString.GeotabVinSync_AuthorizationError)}");
            }
            else
            {
                actualMessage = $"{nameof(LingualString.GeotabVinSync_ErrorWhilePairing)}";
            }
            return actualMessage;
        }
        private string LogInfo(string LogType)
        {
            return Localization.Format("Geotab Vin Sync -- {0}:", LogType);
        }

        protected void PublishEvent(GeotabVinSyncEventArgs msgReceivedParams)
        {
            Resolver.Resolve<IEventUtil>().PublishEvent(this, GeotabVinSyncResponseReceived, msgReceivedParams);
        }

        protected void PublishSkipEvent(string message, bool cancelable)
        {
            var messageParams = new GeotabVinPreSyncEventArgs(message, cancelable);
            Resolver.Resolve<IEventUtil>().PublishEvent(this, GeotabSkipVinSyncError, messageParams);
        }

        protected void PublishEvent(string message, bool cancelable)
        {
            var messageParams = new GeotabVinPreSyncEventArgs(message, cancelable);
            // cancelable chooses the event: true goes to GeotabVinPreSyncError and false to
            // GeotabSkipVinSync.
            Resolver.Resolve<IEventUtil>().PublishEvent(this, cancelable ? GeotabVinPreSyncError : GeotabSkipVinSyncError, messageParams);
        }
    }
}
