/*
 * Extends the multi-section data grid with helpers that append an address row or a phone number
 * row and tag labels with automation ids. Each add method places its labels at the current
 * RowCount, then advances it and returns the filled row's index.
 */
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using Xamarin.Forms;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Helpers;

namespace Ralbebex.Mobile.Ui.UiElements
{
  public class DetailGrid : MultiSectionDataGrid
  {
    /// <summary>
    /// Gives values[i] to the label in column i of the row, so the first id goes to column 0;
    /// returns the row for chaining.
    /// </summary>
    public int SetAutomationId(int row, params string[] values)
    {
      for (int i = 0; i < values.Length; i++)
      {
        ((Element)GetLabelAt(i, row)).AutomationId = values[i];
      }
      return row;
    }

    public int AddAddressRow(Stop stop, string line, string id)
    {
      AddressIndexedLabel l = new AddressIndexedLabel(stop)
      {
        Text = line,
        FontSize = TextSize,
        LineBreakMode = LineBreakMode.TailTruncation,
        HorizontalOptions = LayoutOptions.Start,
        AutomationId = id
      };
      AddChild(l, 0, RowCount, true);
      return RowCount++;
    }

    public int AddPhoneNumberRow(string label, string value)
    {
      // The label key is localized, while the phone value is shown as given.
      GARVEVEX.Foundation.Ui.Controls.Models.IndexedLabel lab = CreateLabel(Localization.GetString(label, false), false);
      lab.AutomationId = "Detail_PhoneNumber_Label";
      AddChild(lab, 0, RowCount, true);
      PhoneNumberIndexedLabel l = new PhoneNumberIndexedLabel(value)
      {
        Text = value,
        FontSize = TextSize,
        HorizontalOptions = LayoutOptions.Start,
        AutomationId = "Detail_PhoneNumber"
      };
      AddChild(l, 1, RowCount, false);
      return RowCount++;
    }
  }
}
