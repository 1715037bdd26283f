namespace Ralbebex.Mobile.Core.Models
{
    /// <summary>
    /// Upload queue priorities for media that has no priority of its own (ImageServerPriority values).
    /// </summary>
    public static class UploadQueueItemPriority
    {
        public const int Default = (int)ImageServerPriority.Medium;
    }
}
