namespace Ralbebex.Mobile.Communication.Constants
{
    public class DbQueries
    {
        /// <summary>
        /// Selects from MessageQueue table using ?-parameters:
        /// 1) QueueId
        /// </summary>
        public const string GetMessageQueueItems = "select * from MessageQueue where QueueId = ? ";
    }
}
