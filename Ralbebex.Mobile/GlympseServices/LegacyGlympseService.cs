/*
 * Sends, extends, re-times and cancels Glympse tickets for route stops, using a platform object
 * that is created when first needed from the configured URL and key. A send goes through
 * DispatchTicket, which filters the stop, starts the platform on the main thread and then waits
 * the configured departure delay. SendTicketAsyncUI then builds the ticket with SMS and email
 * invites and metadata, and retries the send. While the send waits, the stop key sits in
 * pendingStops, so a cancel or Stop can abort it. Sent tickets go into the tickets dictionary,
 * where ETA updates, the extension loop and cancellation look them up by stop key; work on these
 * collections is posted to the main thread.
 */
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.GlympseInterfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Scripts;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Glympse;

using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using DependencyAttribute = Unity.DependencyAttribute;
using Xamarin.Forms;

namespace Ralbebex.Mobile.GlympseServices
{
    public class LegacyGlympseService : IGlympseService
    {
        /// <summary>
        /// Passed as the first argument to the appendData call that attaches each metadata entry to
        /// a ticket.
        /// </summary>
        private const Int32 RALBEBEX_GLYMPSE_PARTNER_ID = 2152;

        /// <summary>
        /// Null until CreateGlympse runs and again after Stop; GlympseIsActive and CanSendSms treat
        /// null as not running.
        /// </summary>
        private GGlympse Glympse;
        /// <summary>
        /// Set once a nickname attempt succeeds, so later sends skip the retry loop; Stop clears it
        /// so the next platform session sets the name again.
        /// </summary>
        private Boolean nickNameSet = false;
        private const int SEND_MESSAGE_TIMEOUT_MS = 10 * 1000;
        /// <summary>
        /// Upper bound on sendTicket attempts in SendTicketAsyncUI and on expire attempts in
        /// CancelTicketAsyncUI.
        /// </summary>
        private const int SEND_MESSAGE_RETRY_COUNT = 5;

        [Dependency]
        public IUnityContainer Container {
            get;
            set;
        }

        /// <summary>
        /// Not injected: CreateGlympse resolves it through IGlympseFactory when null, and the
        /// methods that build invites, places and tickets read it directly.
        /// </summary>
        public GGlympseFactory Factory {
            get;
            set;
        }

        [Dependency]
        public IConfiguration Config {
            get;
            set;
        }
        [Dependency]
        public ILoggerService Logger {
            get;
            set;
        }

        /// <summary>
        /// Type codes passed to createInvite, the first for phone invites and the second for email
        /// invites.
        /// </summary>
        public int SMS_TYPE => 3;
        public int EMAIL_TYPE => 2;

        private Boolean GlympseIsActive => Glympse?.isStarted() ?? false;

        /// <summary>
        /// Reads 0 while no platform object exists.
        /// </summary>
        public Int32 SmsMode => Glympse?.getSmsSendMode() ?? 0;

        /// <summary>
        /// Sent tickets keyed by stop key, at most one per key, because a new send for a key
        /// expires and replaces the earlier ticket.
        /// </summary>
        private Dictionary<String, GTicket> tickets = new Dictionary<string, GTicket>();
        /// <summary>
        /// Keys whose send is waiting or running; removing a key makes SendTicketAsyncUI give up at
        /// its next check.
        /// </summary>
        private HashSet<String> pendingStops = new HashSet<String>();

        /// <summary>
        /// Time of the last RouteUpdated event; a send stamped before this reloads its stop from
        /// the current route.
        /// </summary>
        private DateTime routeUpdated = DateTime.Now;
        /// <summary>
        /// Stays -1 until the main-thread callback records the id, and until then DeferToUI treats
        /// every thread as foreign and posts the work.
        /// </summary>
        private int mainThreadId = -1;
        [InjectionConstructor]
        public LegacyGlympseService()
        {
            // The id is captured inside a main-thread callback, because the constructor itself may
            // run on any thread.
            Device.BeginInvokeOnMainThread(() => {
                mainThreadId = System.Environment.CurrentManagedThreadId;
            });
        }
        /// <summary>
        /// With testing true the id becomes -2, which no managed thread id equals, so DeferToUI
        /// always posts to the main thread.
        /// </summary>
        public LegacyGlympseService(Boolean testing)
        {
            if (testing) {
                mainThreadId = -2;
            }
            else {
                Device.BeginInvokeOnMainThread(() => {
                    mainThreadId = System.Environment.CurrentManagedThreadId;
                });
            }
        }

        /// <summary>
        /// Only records the time; the stop itself is reloaded later, inside SendTicketAsyncUI.
        /// </summary>
        [SubscribesTo("RouteUpdated")]
        public void OnRouteUpdate(Object sender, EventArgs e) {
            routeUpdated = DateTime.Now;
        }

        /// <summary>
        /// Prefers StopId, then OriginalStopId, then StopKey; if all three are null the key is
        /// null.
        /// </summary>
        private String GetStopKey(Stop stop) => stop.StopId ?? stop.OriginalStopId ?? stop.StopKey;

        /// <summary>
        /// True only if every bit of type is set in the configured GlympseNotification mask.
        /// </summary>
        public Boolean NotificationTypeEnabled(GlympseNotificationType type) => (Config.GlympseNotification & type) == type;

        public List<GInvite> GetGInvites(Stop stop)
        {
            return GetGInvites(phones: GetPhoneInvites(stop), emails: GetEmailInvites(stop), contactName: stop.ContactName);
        }

        /// <summary>
        /// Creates one SMS invite per phone and one email invite per address, using an empty name
        /// when contactName is null. If Factory is not yet created, it logs the problem and returns
        /// an empty list, which SendTicketAsyncUI reports as a stop with no contact.
        /// </summary>
        public List<GInvite> GetGInvites(IEnumerable<String> phones, IEnumerable<String> emails, String contactName)
        {
            var invites = new List<GInvite>();

            if (Factory != null) {
                foreach(var p in phones) {
                    invites.Add(Factory.createInvite(SMS_TYPE, contactName ?? "", p));
                }
                foreach (var p in emails) {
                    invites.Add(Factory.createInvite(EMAIL_TYPE, contactName ?? "", p));
                }
            }
            else {
                Logger.Error("Glympse service: Factory is undefined");
            }

            return invites;
        }

        /// <summary>
        /// Returns nothing when the notification type is disabled. Otherwise it reads the attribute
        /// at call time and returns the values that pass valid, without duplicates, so
        /// DispatchTicket's lists reflect the stop at dispatch.
        /// </summary>
        private IEnumerable<String> GetFields(Stop stop, GlympseNotificationType type, String expression, Func<String, Boolean> valid) {
            if (NotificationTypeEnabled(type)) {
                return GetStopAttribute(stop, expression).Where(valid).Distinct();
            }
            else {
                return new String[] { };
            }
        }

        /// <summary>
        /// A phone value qualifies if it contains at least one digit: "abc" is dropped but "x1" is
        /// kept.
        /// </summary>
        public IEnumerable<String> GetPhoneInvites(Stop stop) => GetFields(stop, GlympseNotificationType.Sms, Config.GlympsePhoneNumExp, (number)=> { return number.Any(digit => "0123456789".Contains(digit)); });
        /// <summary>
        /// An email value qualifies if it contains '@' anywhere; no other format check is made.
        /// </summary>
        public IEnumerable<String> GetEmailInvites(Stop stop) => GetFields(stop, GlympseNotificationType.Email, Config.GlympseMailExp, (email)=> { return email.Contains('@'); });

        /// <summary>
        /// GlympseMetaData is a JSON object that maps metadata keys to extraction expressions, and
        /// each expression is evaluated against the stop. Malformed JSON is logged and yields no
        /// pairs. As an iterator, this runs only when enumerated.
        /// </summary>
        public IEnumerable<KeyValuePair<String, String>> GetMetaData(Stop stop) {
            IDictionary<String, String> metaData = null;
            try {
                metaData = JsonConvert.DeserializeObject<IDictionary<String, String>>(Config.GlympseMetaData ?? "{}");
            }
            catch(Exception e) {
                metaData = new Dictionary<string, string>();
                Logger.Error(e, "Error Parsing meta data string");
            }
            foreach (var pair in metaData) {
                yield return new KeyValuePair<string, string>(pair.Key, Container.Resolve<PropertyExtractor>().GetValueFromStop(stop, pair.Value));
            }
        }

        /// <summary>
        /// When called off the main thread, posts act there and returns true. Callers pass a call
        /// to themselves and return, so the body runs on the main thread instead.
        /// </summary>
        protected Boolean DeferToUI(Action act) {
            if (System.Environment.CurrentManagedThreadId != mainThreadId) {
                Device.BeginInvokeOnMainThread(act);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Posts InitUI instead of running it, so the platform is not yet started when this
        /// returns; DispatchTicket's send callback is posted after it.
        /// </summary>
        public void Init()
        {
            Device.BeginInvokeOnMainThread(InitUI);
        }

        /// <summary>
        /// Replaces any existing platform object without stopping it; InitUI calls this only when
        /// none exists or the current one is not started.
        /// </summary>
        public GGlympse CreateGlympse()
        {
            if (Factory == null) {
                Factory = Container.Resolve<IGlympseFactory>().CreateFactory();
            }

            Glympse = Factory.createGlympse(Config.GlympseUrl, Config.GlympseKey);
            if (Config.GlympseForceServerSMS) {
                Glympse.setSmsSendMode(3);
            }

            return Glympse;
        }

        /// <summary>
        /// Returns early if a started platform already exists, so repeated Init calls cost little.
        /// A missing URL or key is logged, and later sends then return early through
        /// GlympseIsActive. Start failures are logged rather than thrown, because this runs as a
        /// main-thread callback.
        /// </summary>
        public void InitUI() { 
            try
            {
                if (Glympse != null && Glympse.isStarted())
                    return;

                Logger.Information("Glympse service: Initializing...");

                if (String.IsNullOrEmpty(Config.GlympseUrl))
                {
                    Logger.Error("Glympse service: Initializing...[Error][No service url]");
                    return;
                }

                if (String.IsNullOrEmpty(Config.GlympseKey))
                {
                    Logger.Error("Glympse service: Initializing...[Error][No service key]");
                    return;
                }
                CreateGlympse();

                Glympse.setEtaMode(Config.GlympseETA == GlympseETAType.Off ? 2 : 1);
                Glympse.getConsentManager().exemptFromConsent(true);

                Logger.Information("Glympse service: Initializing...[OK]");

                try
                {
                    Logger.Information("Glympse service: Starting...");
                    Glympse.start();

                    if (Glympse.isStarted())
                    {
                        Logger.Information("Glympse service: Starting...[OK]");
                    }
                    else
                    {
                        // Sends a start that raised no error but left the platform stopped to the
                        // inner catch, so it is logged like an exception.
                        throw new Exception("Glympse platform native library problem");
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e, $"Glympse service: Starting...[Error]");
                }
            }
            catch (Exception e) { 
                Logger.Error(e, "Glympse service: Initializing...[Error]");
            }
        }

        /// <summary>
        /// Filters the stop, reads its phones and emails now, then posts the send to the main
        /// thread. The key is added to pendingStops inside that callback, so it stays pending for
        /// the whole departure delay.
        /// </summary>
        public void DispatchTicket(Stop stop) {
            if (!Config.GlympseEnabled) {
                return;
            }

            if (!SendTicketForStop(stop)) {
                return;
            }

            Init();
          
            var stopKey = GetStopKey(stop);

            IEnumerable<String> phones = GetPhoneInvites(stop);
            IEnumerable<String>  emails = GetEmailInvites(stop);

            // Stamped before the delay, so a RouteUpdated event during the wait causes the stop to
            // be reloaded.
            var ticketSent = DateTime.Now;

            Device.BeginInvokeOnMainThread(async () => {

                try {
                    pendingStops.Add(stopKey);
                    // For example, 45 seconds gives a 45000 ms delay; a value whose milliseconds
                    // exceed the Int32 range makes Convert.ToInt32 throw, and the catch below logs
                    // it.
                    await Task.Delay(Convert.ToInt32(TimeSpan.FromSeconds(Config.GlympseDepartureTimeSeconds).TotalMilliseconds));
                    await SendTicketAsyncUI(stop, phones, emails, ticketSent);

                }
                catch(Exception e) {
                    Logger.Error(e, "Glympse service: SendTicketAsync exception");
                }
            });
        }

        /// <summary>
        /// Returns quietly if the platform is not running or if a cancel or Stop has removed the
        /// key from pendingStops. The finally block removes the initial key on every exit, so from
        /// then on a cancel acts only through tickets.
        /// </summary>
        public async Task SendTicketAsyncUI(Stop stop, IEnumerable<String> phoneNumbers, IEnumerable<String> emails, DateTime ticketSent)
        {
            var initalStopKey = GetStopKey(stop);
            try {
                if (!GlympseIsActive) {
                    return;
                }

                if (!pendingStops.Contains(initalStopKey)) {
                    return;
                }

                // Negative when the route changed after dispatch: a route update 5 s after
                // dispatch gives -5000 ms, so the stop is looked up again by key in the serviced
                // trip, and a stop no longer there becomes null.
                if (ticketSent.Subtract(routeUpdated).TotalMilliseconds < 0) {
                    stop = Container.Resolve<IRoute>().ServicedTrip.Stops.FirstOrDefault(s => GetStopKey(s) == GetStopKey(stop));
                }

                if (stop == null) {
                    Logger.Error("Glympse service: Stop removed after route update...[stop: {stop}]", stop);
                    return;
                }

                var destPlace = Factory.createPlace(Convert.ToDouble(stop.Latitude), Convert.ToDouble(stop.Longitude), stop.StopName);

                string inviteMsg = Config.GlympseInviteMsg;

                // Duration in milliseconds: 60 minutes gives 3600000. The Int32 conversion throws
                // above about 596 hours.
                GTicket ticket = Factory.createTicket((Int64)Convert.ToInt32(TimeSpan.FromMinutes(Config.GlympseDurationTimeMinutes).TotalMilliseconds), inviteMsg, destPlace);
              
                // Uses the contact lists captured at dispatch, but the contact name of the stop,
                // which may have been reloaded.
                var invites = GetGInvites(phoneNumbers, emails, stop.ContactName);
                if (invites.Count>0) {
                    foreach (var i in invites) {
                        ticket.addInvite(i);
                    }

                    Boolean sent = false;
                    int retryCount = 0;

                    if (Config.GlympseEnableDriverName) {
                        var nickname = Config.DeviceInfo.DriverName;

                        // The nickname is set only when it differs from the platform's current
                        // one. There are up to 10 attempts 1 s apart, and the wait aborts the
                        // whole send if the platform stops or the send is cancelled meanwhile.
                        if (Glympse.getUserManager().getSelf().getNickname() != nickname) {
                            while (!nickNameSet && retryCount++ < 10) {
                                Logger.Information($"Glympse service: Setting driver name [{nickname}][{retryCount}]...");
                                try {
                                    nickNameSet = Glympse.getUserManager().getSelf().setNickname(nickname);
                                    if (nickNameSet) {
                                        Logger.Information($"Glympse service: Setting driver name [{nickname}][{retryCount}]...[OK]");
                                        break;
                                    }
                                    Logger.Error($"Glympse service: Setting driver name [{nickname}][{retryCount}]...[ERROR]");

                                    await Task.Delay(1000);

                                    if (!GlympseIsActive) {
                                        return;
                                    }

                                    if (!pendingStops.Contains(initalStopKey)) {
                                        return;
                                    }
                                }
                                catch (Exception e) {
                                    Logger.Error(e, $"Glympse service: Setting driver name [{nickname}][{retryCount}]...[FAILED]");
                                    // An exception ends the nickname attempts, but the ticket is
                                    // still sent.
                                    break;
                                }
                            }
                        }
                        else {
                            Logger.Information("Glympse service: driver name already [" + nickname + "]...[OK]");
                        }
                    }

                    // Each metadata value is wrapped as a platform primitive and attached under
                    // its configured key.
                    foreach (var pair in GetMetaData(stop)) {
                        GPrimitive data = Factory.createCoreFactory().createPrimitive(pair.Value);
                        ticket.appendData(RALBEBEX_GLYMPSE_PARTNER_ID, pair.Key, data);
                    }

                    retryCount = 0;
                    // Attempts run back to back with no delay. Because retryCount is incremented
                    // in the condition, the logged count starts at 1.
                    while (!sent && retryCount++ < SEND_MESSAGE_RETRY_COUNT) {
                        Logger.Debug("Glympse service: Sending ticket...");
                        sent = Glympse.sendTicket(ticket);

                        if (!sent) {
                            Logger.Error("Glympse service: Sending ticket...[RETRYING][{retryCount}]", retryCount);
                        }
                        else {
                            Logger.Information("Glympse service: Sending ticket...[OK][stop: {stop}]", stop);
                        }
                    }

                    if (sent) {
                        // The earlier ticket for this key is removed and expired before the new
                        // one is stored, which keeps one ticket per key and stops Add from
                        // throwing on a duplicate.
                        if (tickets.ContainsKey(GetStopKey(stop))) {
                            var t = tickets[GetStopKey(stop)];
                            tickets.Remove(GetStopKey(stop));
                            t.expire();
                        }

                        tickets.Add(GetStopKey(stop), ticket);

                        // Pushes the stop's current ETA to the new ticket straight away when the
                        // ETA mode is Driving.
                        if (Config.GlympseETA == GlympseETAType.Driving) {
                            UpdateTicketEta(stop);
                        }

                        // Starts the extension loop for this key; the loop ends once the key
                        // leaves tickets.
                        AddTicketExpirationTask(GetStopKey(stop));
                        return;
                    }

                    Logger.Error("Glympse service: Sending ticket...[Error][stop: {stop}]", stop);
                } else {
                    Logger.Error("Glympse service: Unable to send ticket, neither customer's phone nor email provided, [stop: {stop}]", stop);
                }
            }
            finally {
                pendingStops.Remove(initalStopKey);
            }
        }

        /// <summary>
        /// Interface entry point; all filtering and scheduling happen in DispatchTicket.
        /// </summary>
        public void SendTicket(Stop stop) {
            DispatchTicket(stop);
        }

        /// <summary>
        /// Waits the duration minus 30 seconds, then extends the ticket by that same interval, so
        /// it stays live while it is held in tickets. For example, a 60-minute duration gives waits
        /// and extensions of 3570000 ms. The loop ends when the platform is inactive or the key is
        /// gone.
        /// </summary>
        private void AddTicketExpirationTask(String stopKey) {
            Device.BeginInvokeOnMainThread(async () => {

                int sleepTime = Convert.ToInt32(TimeSpan.FromMinutes(Config.GlympseDurationTimeMinutes).TotalMilliseconds - TimeSpan.FromSeconds(30).TotalMilliseconds);

                while (true) {
                    await Task.Delay(Convert.ToInt32(sleepTime));
                    if (!GlympseIsActive || !tickets.ContainsKey(stopKey)) {
                        break;
                    }
                    tickets[stopKey].extend((Int64)sleepTime);
                    Logger.Information("Glympse service: Ticket expiration has been extended...[stop id: {0}][{1} ms]", stopKey, sleepTime);
                }
            });
        }

        /// <summary>
        /// Removing the key from pendingStops first aborts a send that is still in its delay. The
        /// ticket leaves tickets before any expire attempt, so the extension loop stops even if
        /// expiring fails. With a message, the ticket is modified with 10000 ms and that message
        /// before each expire. Attempts are spaced 1 s apart and stop early if the platform stops.
        /// </summary>
        public async Task CancelTicketAsyncUI(String stopKey, String message) {
            if (pendingStops.Contains(stopKey)) {
                pendingStops.Remove(stopKey);
            }

            if (!tickets.ContainsKey(stopKey)) {
                return;
            }

            var ticket = tickets[stopKey];
            tickets.Remove(stopKey);

            if (!GlympseIsActive) {
                return;
            }

            Boolean res = false;

            for (int retry=0; retry < SEND_MESSAGE_RETRY_COUNT; retry++) {
                var r = false;
                try {
                    if (!String.IsNullOrEmpty(message)) {
                        ticket.modify((Int64)Convert.ToInt32(TimeSpan.FromSeconds(10).TotalMilliseconds), message, null);
                    }
                    r = ticket.expire();
                }
                catch(Exception e) {
                    Logger.Error(e, "Glympse service: failed to expire ticket");
                }
                finally {
                    // An exception leaves r false, so that attempt counts as a failure.
                    res = r;
                }

                if (res) break;

                await Task.Delay(1000);

                if (!GlympseIsActive) {
                    return;
                }

                // Retries the same ticket; a later send for this stop holds a ticket of its own.
                Logger.Information("Glympse service: Unable to expire ticket [stop: {stop}][{i}]", stopKey, retry + 1);
            }
              
            if (res) {
                Logger.Information("Glympse service: Ticket expired [stop: {stop}]", stopKey);
            } else {
                Logger.Error("Glympse service: Unable to expire ticket [stop: {stop}]", stopKey);
            }
        }

        /// <summary>
        /// Does nothing when the service is disabled or the stop is null. An empty key is logged
        /// but still posted, and the actual cancel runs on the main thread alongside the other
        /// ticket work.
        /// </summary>
        public void CancelTicket(Stop stop, String message = null) {
            try {
                if (!Config.GlympseEnabled) {
                    return;
                }

                if (stop == null) {
                    return;
                }

                var stopKey = GetStopKey(stop);

                if (string.IsNullOrEmpty(stopKey)) {
                    Logger.Error("Glympse service: Unable to expire ticket, no stopId [stop: {stop}]", stop);
                }

                Device.BeginInvokeOnMainThread(async () => {
                    await CancelTicketAsyncUI(stopKey, message);
                });
            } catch (Exception e) {
                Logger.Error(e, "Glympse service: failed to cancel");
            }

        }

        /// <summary>
        /// Runs on the main thread through DeferToUI. It expires every stored ticket, then swaps in
        /// new empty collections; pending sends abort at their next pendingStops check, and
        /// extension loops end. It also clears nickNameSet and drops the platform, so the next Init
        /// creates a fresh one.
        /// </summary>
        public void Stop()
        {
            if (DeferToUI(() => Stop())) {
                return;
            }

            try
            {
                if (Glympse == null)
                    return;

                foreach (var ticket in tickets) {
                    ticket.Value.expire();
                }

                tickets = new Dictionary<string, GTicket>();
                pendingStops = new HashSet<string>();

                Logger?.Information("Glympse GC.Collect");
                GC.Collect();

                nickNameSet = false;
                Logger.Information("Glympse service: Stopping...");
                Glympse.stop();
                Glympse = null;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Glympse service: Stopping...[Error]");
            }

            Logger.Information("Glympse service: Stopping...[OK]");
        }

        /// <summary>
        /// Has an effect only when the stop has a stored ticket and a nonzero ETA; the ETA is
        /// passed to updateEta unchanged.
        /// </summary>
        public void UpdateTicketEta(Stop stop)
        {
            if (DeferToUI(() => UpdateTicketEta(stop))) {
                return;
            }

            if (tickets.ContainsKey(GetStopKey(stop)) && stop.ETA != 0) {
                Logger.Information("Glympse service: Updating ticket ETA [stop: {stop}]", stop);

                var ticket = tickets[GetStopKey(stop)];

                long eta = stop.ETA;

                ticket.updateEta(eta);
            }
        }

        /// <summary>
        /// Evaluates the expression against the stop, splits the result on commas, trims each entry
        /// and drops empty ones, so "a, ,b" gives "a" and "b". An empty expression, a null result
        /// or the extractor's NotApplStr value gives nothing.
        /// </summary>
        public IEnumerable<String> GetStopAttribute(Stop stop, String expression) {
            if (!string.IsNullOrEmpty(expression)) {
                var value = Container.Resolve<PropertyExtractor>().GetValueFromStop(stop, expression);
                if (value != null && value != Container.Resolve<PropertyExtractor>().NotApplStr) {
                    return value.Split(',').Select(val => val.Trim()).Where(trimmed => !String.IsNullOrEmpty(trimmed));
                }
            }
            return new String[] { };
        }

        /// <summary>
        /// Rejects null stops, stops with either coordinate exactly zero, non-customer stops, and
        /// stops that are final or at ARRIVE. The disable expression is evaluated only when it
        /// starts with '@'; any other non-empty value is ignored, and the stop passes.
        /// </summary>
        public bool SendTicketForStop(Stop stop)
        {
            if (stop == null) {
                return false;
            }

            if (stop.Latitude == Decimal.Zero || stop.Longitude == Decimal.Zero) {
                Logger.Information("Glympse service: Stop has no valid gps coordinates[stop: {0}]", stop);
                return false;
            }

            if (!stop.IsCustomerStop) {
                Logger.Information("Glympse service: Stop is not a customer stop[stop: {0}]", stop);
                return false;
            }

            if (stop.HasFinalStatus || stop.Status == RoutingStatus.ARRIVE) {
                Logger.Information("Glympse service: Stop has incorrect status[stop: {0}]", stop);
                return false;
            }

            if (!string.IsNullOrEmpty(Config.GlympseStopDisabledExp)) {
                if (Config.GlympseStopDisabledExp.StartsWith("@")) {
                    // Evaluated against the stop's entity Id; a true result blocks the ticket.
                    var disabled = Container.Resolve<ConditionExpressionHelper>().EvaluateConditionExpression(Config.GlympseStopDisabledExp, ((EntityBase)stop).Id);

                    if (disabled) {
                        Logger.Information("Glympse service: Ticket sending disabled for this stop[stop: {0}]", stop);
                    }
                    return !disabled;
                }
            }

            return true;
        }

        /// <summary>
        /// False with no platform object; otherwise true unless canDeviceSendSms returns 3.
        /// </summary>
        public Boolean CanSendSms => Glympse != null && Glympse.canDeviceSendSms() != 3;
    }
}
