namespace Ralbebex.Mobile.Routing.Model.Interfaces
{
    /// <summary>
    /// This contract is read-only, so any setting is left to implementing types. Values are plain
    /// strings with no format enforced here.
    /// </summary>
    public interface IContact
    {
        /// <summary>
        /// The FirstName of the Contact.
        /// </summary>
        string FirstName { get; }
        /// <summary>
        /// The LastName of the Contact
        /// </summary>
        string LastName { get;}
        /// <summary>
        /// The Email of the Contact.
        /// </summary>
        string Email { get; }
        /// <summary>
        /// the Phone of the Contact.
        /// </summary>
        string PhoneNumber { get;}
        


    }
}
