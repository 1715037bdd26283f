using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces.Models;

namespace Ralbebex.Mobile.Core.Models
{
    /// <summary>
    /// Current application info
    /// </summary>
    public class ApplicationInfo : IApplicationInfo
    {
        /// <summary>
        /// Current application mode
        /// </summary>
        public ApplicationMode ApplicationMode { get; set; }
        /// <summary>
        /// Current environment
        /// </summary>
        public Enums.Environment Environment { get; set; }
        /// <summary>
        /// Name of the app say (MLClient, MLEnterpise etc)
        /// </summary>
        public string AppName { get; set; }
        /// <summary>
        /// is the current version a .B or .RC
        /// </summary>
        public bool IsGA { get { return !System.Text.RegularExpressions.Regex.IsMatch(AppVersion, @"^.*\.(B|RC).+$", System.Text.RegularExpressions.RegexOptions.CultureInvariant | System.Text.RegularExpressions.RegexOptions.IgnoreCase); } }

        /// <summary>
        /// Current Application Version
        /// </summary>
        public string AppVersion { get; set; }

        /// <summary>
        /// URL to the Order publish.xml
        /// </summary>
        public string OrderUrl { get; set; }

        /// <summary>
        /// URL to the AppService.asmx where AppSergice.asmx
        /// is hosted. Optional parameter which is set by the sample client project 
        /// </summary>
        public string ServiceUrl { get; set; }
         
        /// <summary>
        /// Whether this app has been restarted
        /// </summary>
        public bool IsRestarted { get; set; }
 
        /// <summary>
        /// Check if current environment is demo mode
        /// </summary>
        public bool IsDemoMode { get{ return Environment == Enums.Environment.Demo; } }
        /// <summary>
        /// Check if current environment is production
        /// </summary>
        public bool IsProduction { get { return Environment == Enums.Environment.Production || Environment == Enums.Environment.DisasterRecovery; } }
    }
}
