// Stand-in for the Glympse SDK (live-ETA tickets and EnRoute agents): an in-memory tracking service on this machine, nothing is sent.
using System.Collections.Generic;

namespace Glympse
{
    public interface GPrimitive { string getString(); }
    public interface GPlace { double getLatitude(); double getLongitude(); string getName(); }
    public interface GInvite { int getType(); string getName(); string getAddress(); }
    public interface GCoreFactory { GPrimitive createPrimitive(string value); }
    public interface GConsentManager { void exemptFromConsent(bool exempt); }
    public interface GUser { string getNickname(); bool setNickname(string nickname); }
    public interface GUserManager { GUser getSelf(); }

    public interface GTicket
    {
        void addInvite(GInvite invite);
        void appendData(long partnerId, string name, GPrimitive data);
        bool modify(long duration, string message, GPlace destination);
        bool extend(long duration);
        bool expire();
        void updateEta(long eta);
    }

    public interface GGlympse
    {
        void start();
        void stop();
        bool isStarted();
        void setSmsSendMode(int mode);
        int getSmsSendMode();
        void setEtaMode(int mode);
        GConsentManager getConsentManager();
        GUserManager getUserManager();
        bool sendTicket(GTicket ticket);
        int canDeviceSendSms();
    }

    public interface GGlympseFactory
    {
        GGlympse createGlympse(string url, string key);
        GCoreFactory createCoreFactory();
        GTicket createTicket(long duration, string message, GPlace destination);
        GInvite createInvite(int type, string name, string address);
        GPlace createPlace(double latitude, double longitude, string name);
    }

    class Primitive : GPrimitive
    {
        public string Value;
        public string getString() => Value;
    }

    class Place : GPlace
    {
        public double Latitude, Longitude;
        public string Name;
        public double getLatitude() => Latitude;
        public double getLongitude() => Longitude;
        public string getName() => Name;
    }

    class Invite : GInvite
    {
        public int Type;
        public string Name, Address;
        public int getType() => Type;
        public string getName() => Name;
        public string getAddress() => Address;
    }

    /// <summary>
    /// A ticket shares the sender's position for Duration ms with its invitees; Eta is the
    /// arrival time the app reports.
    /// </summary>
    public class Ticket : GTicket
    {
        public long Duration, Eta;
        public string Message;
        public GPlace Destination;
        public bool Active, Expired;
        public List<GInvite> Invites { get; } = new List<GInvite>();
        public Dictionary<string, string> Data { get; } = new Dictionary<string, string>();

        public void addInvite(GInvite invite) => Invites.Add(invite);
        public void appendData(long partnerId, string name, GPrimitive data) => Data[partnerId + "." + name] = data?.getString();
        public void updateEta(long eta) => Eta = eta;

        public bool modify(long duration, string message, GPlace destination)
        {
            if (Expired)
                return false;
            Duration = duration;
            Message = message ?? Message;
            Destination = destination ?? Destination;
            return true;
        }

        public bool extend(long duration)
        {
            if (Expired)
                return false;
            Duration += duration;
            return true;
        }

        public bool expire()
        {
            if (!Active || Expired)
                return false;
            Expired = true;
            return true;
        }
    }

    class User : GUser
    {
        string nickname;
        public string getNickname() => nickname;
        public bool setNickname(string value) { nickname = value; return true; }
    }

    /// <summary>
    /// The tracking service of one app: started, its user and the tickets sent.
    /// </summary>
    public class GlympseService : GGlympse, GConsentManager, GUserManager
    {
        readonly User self = new User();
        bool started;
        int smsSendMode, etaMode;
        public string Url { get; }
        public string Key { get; }
        public List<Ticket> Tickets { get; } = new List<Ticket>();

        public GlympseService(string url, string key)
        {
            Url = url;
            Key = key;
        }

        public void start() => started = true;
        public void stop() => started = false;
        public bool isStarted() => started;
        public void setSmsSendMode(int mode) => smsSendMode = mode;
        public int getSmsSendMode() => smsSendMode;
        public void setEtaMode(int mode) => etaMode = mode;
        public GConsentManager getConsentManager() => this;
        public void exemptFromConsent(bool exempt) { }
        public GUserManager getUserManager() => this;
        public GUser getSelf() => self;

        /// <summary>
        /// The host cannot send SMS itself (3); invitations go through the service.
        /// </summary>
        public int canDeviceSendSms() => 3;

        public bool sendTicket(GTicket ticket)
        {
            var t = ticket as Ticket;
            if (!started || t == null || t.Active)
                return false;
            t.Active = true;
            Tickets.Add(t);
            return true;
        }
    }

    public class GlympseFactoryBase : GGlympseFactory, GCoreFactory
    {
        public GGlympse createGlympse(string url, string key) => new GlympseService(url, key);
        public GCoreFactory createCoreFactory() => this;
        public GPrimitive createPrimitive(string value) => new Primitive { Value = value };
        public GTicket createTicket(long duration, string message, GPlace destination) => new Ticket { Duration = duration, Message = message, Destination = destination };
        public GInvite createInvite(int type, string name, string address) => new Invite { Type = type, Name = name, Address = address };
        public GPlace createPlace(double latitude, double longitude, string name) => new Place { Latitude = latitude, Longitude = longitude, Name = name };
    }
}

namespace Glympse.Toolbox
{
    public interface GSource { }

    public interface GListener
    {
        void eventsOccurred(GSource source, int listener, int events, object param1, object param2);
    }
}

namespace Glympse.EnRoute
{
    using Glympse.Toolbox;

    public interface GAgent { string getName(); long getId(); string getEmail(); }

    public interface GEnRouteManager
    {
        void overrideLoggingLevels(int fileLevel, int debugLevel);
        void addListener(GListener listener);
        void removeListener(GListener listener);
        void setAuthenticationMode(int mode);
        bool start();
        bool isStarted();
        bool isLoginNeeded();
        bool loginWithCredentials(string username, string password);
        GAgent getLoggedInAgent();
        void logout(int reason);
    }

    class Agent : GAgent
    {
        public string Name;
        public long Id;
        public string getName() => Name;
        public long getId() => Id;
        public string getEmail() => Name;
    }

    /// <summary>
    /// An EnRoute session: start reports started (4) and synced (16), a login reports login
    /// completed (1), a logout reports logged out and stopped (2 | 8).
    /// </summary>
    public class EnRouteManager : GEnRouteManager, GSource
    {
        const int LoginCompleted = 1, LogoutCompleted = 2, Started = 4, Stopped = 8, Synced = 16;
        readonly List<GListener> listeners = new List<GListener>();
        bool started;
        Agent agent;
        long lastId;

        void Raise(int events)
        {
            foreach (var l in listeners.ToArray())
                l.eventsOccurred(this, 0, events, null, null);
        }

        public void overrideLoggingLevels(int fileLevel, int debugLevel) { }
        public void addListener(GListener listener) => listeners.Add(listener);
        public void removeListener(GListener listener) => listeners.Remove(listener);
        public void setAuthenticationMode(int mode) { }
        public bool isStarted() => started;
        public bool isLoginNeeded() => agent == null;
        public GAgent getLoggedInAgent() => agent;

        public bool start()
        {
            started = true;
            Raise(Started | Synced);
            return true;
        }

        public bool loginWithCredentials(string username, string password)
        {
            if (!started || string.IsNullOrEmpty(username))
                return false;
            agent = new Agent { Name = username, Id = ++lastId };
            Raise(LoginCompleted | Synced);
            return true;
        }

        public void logout(int reason)
        {
            agent = null;
            started = false;
            Raise(LogoutCompleted | Stopped);
        }
    }
}

namespace Glympse.EnRoute.Android
{
    /// <summary>
    /// The SDK's factories on a platform context (unused here).
    /// </summary>
    public class GlympseFactory : GlympseFactoryBase
    {
        public GlympseFactory(object context) { }
    }

    public class EnRouteFactory
    {
        public EnRouteFactory(object context) { }
        public GEnRouteManager createEnRouteManager() => new EnRouteManager();
    }
}
