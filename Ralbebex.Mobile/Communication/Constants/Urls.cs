/*
 * Gives the location service address for each server environment by joining that environment's
 * host to one shared path.
 */
namespace Ralbebex.Mobile.Communication.Constants
{
    public class Urls
    {
        /// <summary>
        /// Joined at compile time into each nested class's constant, so those values stay const and
        /// the path is edited in one place.
        /// </summary>
        private const string locateUri = "/wGlnEnterprise/MobileLocateService/dochandler.aspx";

		public class PreProduction
		{
			public const string wGlnLocationService = "https://uat.wireless.example" + locateUri;
		}

		public class Production
		{
			public const string wGlnLocationService = "https://wireless.example" + locateUri;
		}

        public class Lab
        {
			public const string wGlnLocationService = "https://test.wireless.example" + locateUri;
        }

        public class DisasterRecovery
        {
			public const string wGlnLocationService = "https://dr.wireless.example" + locateUri;
        }
    }
}
