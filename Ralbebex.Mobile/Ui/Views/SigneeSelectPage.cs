/*
 * Signee picker built on SelectListPageBase. The view model's contacts become SigneeSelectListItem
 * rows, and the view model also sets the selection limit. Done passes the chosen contacts back to
 * the view model. LoadData runs before InitializeList because InitializeList reads
 * SelectListItems, which builds its rows from SigneeSelections.
 */
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Ui.Core.Views;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Dialogs;

namespace Ralbebex.Mobile.Ui.Views
{
    public class SigneeSelectPage : SelectListPageBase
    {
        private List<SelectListItem> _selectListItems;

        public SigneeSelectViewModel ViewModel
        {
            get
            {
                return (SigneeSelectViewModel)XViewModel;
            }
        }

        public override List<SelectListItem> SelectListItems
        {
            get
            {
                // The list is built on first read and then cached. Nothing here resets it, so
                // later changes to SigneeSelections are not picked up.
                if (_selectListItems == null)
                {
                    _selectListItems = BuildList();
                }
                return _selectListItems;
            }
        }
                
        public SigneeSelectPage(SigneeSelectViewModel viewModel)
            : base(viewModel)
        {
            IsScannablePage = true;
            ViewModel.LoadData();
            Title = Localization.GetString("SigneeSelect_Heading");

            InitializeList();

            // Runs after InitializeList because SelectedItems and DoneButton exist only after it.
            // With exactly one contact, that contact is preselected and Done shows at once.
            if (SelectListItems.Count == 1)
            {
                SelectItem(SelectListItems.First());
            }
        }

        public override int MaxSelectionCount
        {
            get
            {
                return ViewModel.MaxSelectionCount;
            }
        }

        public override void AlertItemNotFound(string barcode)
        {
            // Message is a localization key, with the scanned barcode as its data.
            new AlertDialog()
            {
                Message = "SigneeSelect_BarcodeNotFound",
                MessageData = barcode,
                PlayBadBeep = true
            }.Show();
        }

        protected List<SelectListItem> BuildList()
        {
            List<Contact> selections = ViewModel.SigneeSelections;

            List<SelectListItem> items = new List<SelectListItem>();
            // Keeps the view model's order here; the base page sorts by label when SortList is
            // set.
            selections.ForEach((Contact selection) =>
            {
                items.Add(new SigneeSelectListItem(selection));
            });

            return items;
        }

        protected override void AcceptSelections()
        {
            List<SelectListItem> selections = GetSelections();

            if (selections.Count > 0)
            {
                List<Contact> contacts = new List<Contact>();
                foreach (SelectListItem selection in selections)
                {
                    // Only signee rows yield contacts, and any other row type is skipped.
                    if (selection is SigneeSelectListItem signeeSelectListItem)
                    {
                        contacts.Add(signeeSelectListItem.Contact);

                    }
                }
                ViewModel.AcceptSelections(contacts);
            }
            else
            {
                // With nothing selected, this alerts and never calls the view model.
                Alert("SigneeSelect_NoSigneeSelected");
            }
        }

        protected override PageButtonBar BuildButtonBar()
        {
            PageButtonBar buttonBar = base.BuildButtonBar();
            
            // Added after the base buttons, so Add Contact follows Find and Done.
            buttonBar.AddButton("PageButtonBar_AddContact", "AddContact_Heading", "FD_Add.png", ViewModel.AddContact);

            return buttonBar;
        }
    }
}
