/*
 * SQL text constants for reading the routing tables. They cover whole-table selects for routes,
 * trips, stops, pallets, crew and measure configurations, child rows filtered by owner, stop or
 * job id, and single rows by id. Each caller must bind the named parameter that its string uses.
 */
namespace Ralbebex.Mobile.Routing.Constants
{
    public class DbCommands
    {
        public const string GetAllRoutesCmd = "SELECT * FROM Route";
        public const string GetAllMeasureConfigurationsCmd = "SELECT * FROM MeasureConfiguration";
        public const string GetCrewCmd = "SELECT * FROM Crew";
        public const string GetAllTripsCmd = "SELECT * FROM Trip";
        public const string GetAllStopsCmd = "SELECT * FROM Stop";
        public const string GetExtensionsForOwnerCmd = "SELECT * FROM Extension WHERE OwnerId = @ownerId";
        public const string GetNotificationsForOwnerCmd = "SELECT * FROM Notification WHERE OwnerId = @ownerId";
        public const string GetEmailIdsForOwnerCmd = "SELECT * FROM EmailId WHERE OwnerId = @ownerId";
        public const string GetPhoneIdsForOwnerCmd = "SELECT * FROM PhoneId WHERE OwnerId = @ownerId";
        public const string GetTextIdsForOwnerCmd = "SELECT * FROM TextId WHERE OwnerId = @ownerId";
        public const string GetMeasuresForOwnerCmd = "SELECT * FROM Measure WHERE OwnerId = @ownerId";
        public const string GetJobsForStopCmd = "SELECT * FROM Job WHERE StopId = @stopId";
        public const string GetDependenciesForJobCmd = "SELECT * FROM Dependency WHERE OwnerId = @ownerId";
        public const string GetItemsForJobCmd = "SELECT * FROM Item WHERE JobId = @ownerId";
        public const string GetAllPalletsCmd = "SELECT * FROM Pallet";
        public const string GetRouteById = "SELECT * FROM Route WHERE Id=@id";
        public const string GetStopById = "SELECT * FROM Stop WHERE Id=@id";
        public const string GetJobById = "SELECT * FROM Job WHERE Id=@id";
        public const string GetItemById = "SELECT * FROM Item WHERE Id=@id";
        //Stop related Scans
        public static string GetStopScansById = "SELECT * FROM BarcodeAuditEntity WHERE OwnerId=@ownerId";
        //Route Scan Sessions
        public static string GetScanRouteSession = "Select * FROM ScanRouteSession";

    }
}
