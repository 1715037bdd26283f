/*
 * Builds URI strings from a static scheme name set by CommsRegistrar.Initialize. Until that call
 * SchemeName is null, and concatenation treats it as empty.
 */
namespace GARVEVEX.Foundation.Comms.Helpers
{
    public class BrowserRedirect
    {
        public static string SchemeName { get; internal set; }
        
        internal static void SetSchemeName(string schemeName)
        {
            SchemeName = schemeName;
        }
        
        public static string DataPath => "/browserRedirect";
            
        public static string SchemeDataPath => SchemeName + ":" + DataPath;

        public static string BuildRedirectPath(string target)
        {
            return SchemeName + "://" + target;
        }
    }

}
