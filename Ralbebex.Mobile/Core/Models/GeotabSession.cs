namespace Ralbebex.Mobile.Core.Models
{
    /// <summary>
    /// The Geotab session handed over in the SSO profile (JSON), kept in the key-value store.
    /// </summary>
    public class GeotabSession
    {
        public string SessionId { get; set; }
        public string Database { get; set; }
        public string UserName { get; set; }
        public string Server { get; set; }
    }
}
