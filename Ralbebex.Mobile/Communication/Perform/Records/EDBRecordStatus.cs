namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// EDBRecordStatus model object.
    /// </summary>
    public class EDBRecordStatus
    {
        /// <summary>
        /// Stored in syncStatus; GetSyncStatusString maps each of these to a label, and any other
        /// value prints as UNKNOWN.
        /// </summary>
        public const short RECSTS_SYNC = 1;
        public const short RECSTS_NEW = 2;
        public const short RECSTS_DELETE = 3;
        public const short RECSTS_UPDATE = 4;
        public const short RECSTS_SRVNEW = 5;
        public const short RECSTS_SENT = 6;

        /// <summary>
        /// Given at the end of a local edit: the record stays NEW if it is new, else becomes UPDATE.
        /// </summary>
        public const short EndEdit = 0;

        /// <summary>
        /// A record not yet sent stays NEW when edited, so the server still sees an insert; every
        /// other state becomes UPDATE.
        /// </summary>
        public static short UpdateOrNew(EMobileRecord rec)
        {
            if (rec.GetSyncStatus() == RECSTS_NEW)
            {
                return RECSTS_NEW;
            }
            else
            {
                return RECSTS_UPDATE;
            }
        }
    }
}
