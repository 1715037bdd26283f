using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Messages
{
    /// <summary>
    /// Without explicit values, None is 0; inserting a member shifts the numbers of every member
    /// after it.
    /// </summary>
    public enum ManageStopAction
    {
        None,
        Add,
        Depart,
        TransferIn,
        Update,

        /// <summary>
        /// A stop taken back off the route (the 2020 store voids it).
        /// </summary>
        Cancel
    }
}
