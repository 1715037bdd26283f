/*
 * Popup list entry with text, an optional select action and a selected flag.
 */
using System;
using GARVEVEX.Foundation.Ui.Dialogs;

namespace Ralbebex.Mobile.Ui.UiElements
{
  public class MenuOption : PopupListDialog.ListEntry
  {
    public MenuOption(string text, Action select = null, bool selected = false) : base(text, select, selected)
    {
    }
  }
}
