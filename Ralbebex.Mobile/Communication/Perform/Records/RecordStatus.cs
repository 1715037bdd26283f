namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// Sync states of a record as the sync passes see them, on the EDBRecordStatus values.
    /// </summary>
    public static class RecordStatus
    {
        public const short IS_OK = EDBRecordStatus.RECSTS_SYNC;
        public const short IS_NEW = EDBRecordStatus.RECSTS_NEW;
        public const short IS_PERFORMED = EDBRecordStatus.RECSTS_UPDATE;
        public const short IS_UPLOADED = EDBRecordStatus.RECSTS_SENT;
    }

    public enum SyncRecordStatus : short
    {
        Sync = EDBRecordStatus.RECSTS_SYNC,
        ToUpdate = EDBRecordStatus.RECSTS_UPDATE,
        RefreshFromServer = EDBRecordStatus.RECSTS_SRVNEW
    }

    public static class EMobileDbStatusType
    {
        public const short New = EDBRecordStatus.RECSTS_NEW;
    }

    public static class MobileTable
    {
        public const short ACTION_INSERT = EDBRecordStatus.RECSTS_NEW;
    }
}
