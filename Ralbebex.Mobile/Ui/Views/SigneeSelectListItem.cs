/*
 * Row that wraps a Contact, with a fixed icon and the contact's full name as the label used for
 * sorting, filtering and barcode matching.
 */
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Ui.Views
{
    public class SigneeSelectListItem : SelectListItem
    {
        public Contact Contact;

        public SigneeSelectListItem(Contact contact)
        {
            Contact = contact;
        }

        public override string Icon
        {
            get { return "MainMenu_Activate.png"; }
        }

        public override string Label
        {
            get { return Contact.FullName; }
        }
    }
}
