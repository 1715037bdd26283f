namespace Ralbebex.Mobile.Communication.Rest
{
    /// <summary>
    /// Keys of the texts the REST services hand to the localization service (used as nameof).
    /// </summary>
    public static class LingualString
    {
        public const string Dvsc_LoginFailed = nameof(Dvsc_LoginFailed);
        public const string Dvsc_LogoutFailed = nameof(Dvsc_LogoutFailed);
        public const string GeotabVinSync_AuthorizationError = nameof(GeotabVinSync_AuthorizationError);
        public const string GeotabVinSync_CannotSyncVin = nameof(GeotabVinSync_CannotSyncVin);
        public const string GeotabVinSync_DriverNotFoundSyncError = nameof(GeotabVinSync_DriverNotFoundSyncError);
        public const string GeotabVinSync_ErrorWhilePairing = nameof(GeotabVinSync_ErrorWhilePairing);
        public const string GeotabVinSync_IncorrectUrlTemplateFormat = nameof(GeotabVinSync_IncorrectUrlTemplateFormat);
        public const string GeotabVinSync_OrgNotFoundSyncError = nameof(GeotabVinSync_OrgNotFoundSyncError);
        public const string GeotabVinSync_SyncComplete = nameof(GeotabVinSync_SyncComplete);
        public const string GeotabVinSync_VinAlreadySynced = nameof(GeotabVinSync_VinAlreadySynced);
        public const string GeotabVinSync_VinNotFoundSyncError = nameof(GeotabVinSync_VinNotFoundSyncError);
        public const string GeotabVinSync_VinUnassigned = nameof(GeotabVinSync_VinUnassigned);
    }
}
