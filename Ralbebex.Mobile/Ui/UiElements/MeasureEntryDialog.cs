/*
 * Decimal input dialog for measures. On Show it turns either the existing measure values or, when
 * there are none, the configured measure names into input prompts, then lets the base dialog
 * display them.
 */
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Ui;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.UiControls.XamlControls;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Ui.UiElements
{
    public class MeasureEntryDialog : GARVEVEX.Foundation.Ui.Dialogs.InputDialog
    {
        public Measures Measures { get; set; }
        public List<MeasureConfigurationItem> MeasureConfigurationItems { get; set; }

        public MeasureEntryDialog()
            : base()
        {
            Title = "Common_MeasuresTitle";
            OkText = "Common_Confirm";
        }

        public override void Show()
        {
            // Existing measures take precedence: each prompt is prefilled with the adjusted value
            // and shows the formatted planned value as placeholder. Empty prompts are built from
            // the configuration only when there are no measures, and if both are null the dialog
            // opens with no prompts.
            if (Measures != null && Measures.HasMeasures)
            {
                foreach (Measure measure in Measures.MeasureItems)
                {
                    AddDecimalPrompt(measure.MeasureName, measure.AdjustedValue, Measure.FormatValue(measure.PlannedValue));
                }
            }
            else
            {
                if (MeasureConfigurationItems != null)
                {
                    foreach (MeasureConfigurationItem item in MeasureConfigurationItems)
                    {
                        AddDecimalPrompt(item.Name);
                    }
                }
            }

            base.Show();
        }

        private void AddDecimalPrompt(string labelText, string defaultText = null, string placeHolder = null)
        {
            Options.Add(new Option()
            {
                LabelText = labelText,
                DefaultText = defaultText,
                PlaceHolder = placeHolder,
                IsDecimal = true
            });
        }
    }
}
