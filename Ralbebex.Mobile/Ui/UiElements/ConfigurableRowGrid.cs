/*
 * Fills a detail grid with customer data rows from a configurable row list, adding a heading,
 * optional separators and automation ids, and hides itself when no row has data. The constructor
 * sets the text size and equal column widths before building, so BuildGrid already sees them. A
 * left value that parses as a date is replaced by a localized time.
 */
using System;
using System.Linq;
using Ralbebex.Mobile.Routing.Model.Scripts;
using Xamarin.Forms;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using Ralbebex.Mobile.UiControls.XamlControls;
using Ralbebex.Mobile.Ui.Util;

namespace Ralbebex.Mobile.Ui.UiElements
{
  public class ConfigurableRowGrid : DetailGrid
  {
    public ConfigurableRowGrid(ConfigurableRowValueList configurableRows = null, double textSize = 0.0)
    {
      TextSize = textSize;
      DataLocalizationFilter = null;
      ColumnsSameWidth = true;
      BuildGrid(configurableRows);
    }

    public void BuildGrid(ConfigurableRowValueList configurableRows)
    {
      if (configurableRows != null && configurableRows.Any(r => r.HasAnyData))
      {
        SetAutomationId(AddHeaderRow("StopCarouselPage_CustomerDataLabel"), "Detail_CustomerData_Heading");
        bool hasRightData = configurableRows.Any(r => r.HasRightData);
        configurableRows.ForEach(row => {
          if (!row.HasAnyData)
            return;
          // Separators are added only when some row has right-hand data, and only once the grid
          // holds more than one child.
          if (hasRightData && Children.Count > 1)
            AddDataRow(new XSeparator(5, "CellOutlineColor"));
          DateTime dt;
          // format any dates or times
          if (!row.IsTimeSpan && DateTime.TryParse(row.LeftValue, out dt)) {
            row.LeftValue = Localization.FormatTime(dt, false);
          }
          AddRowData(row.LeftLabel, row.LeftValue, $"Detail_CustomerData_Left");
          if (!string.IsNullOrEmpty(row.RightLabel))
            AddRowData(row.RightLabel, row.RightValue, $"Detail_CustomerData_Right");
        });
      }
      else
        IsVisible = false;
    }

    /// <summary>
    /// Adds the label and the value as separate data rows, skipping either when empty; the label
    /// row's id gets a _Label suffix.
    /// </summary>
    private void AddRowData(string leftVal, string rightVal, string id)
    {
      if (!string.IsNullOrEmpty(leftVal))
      {
        int row = AddDataRow(leftVal);
        SetAutomationId(row, id + "_Label");
      }
      if (!string.IsNullOrEmpty(rightVal))
      {
        int row = AddDataRow(rightVal);
        SetAutomationId(row, id);
      }
    }
  }
}
