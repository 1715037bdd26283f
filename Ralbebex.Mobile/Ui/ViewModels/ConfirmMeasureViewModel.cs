using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Controls.XamlForms;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    /// <summary>
    /// View model for confirm measures page
    /// </summary>
    public class ConfirmMeasureViewModel : MlxViewModel
    {
        private Measure _measure;

        /// <summary>
        /// Name of the item label, used for source translations
        /// </summary>
        public string ItemNameLabel => "Common_Item";

        /// <summary>
        /// Name of the item
        /// </summary>
        public string ItemName => ItemModel.Item.ItemName;

        /// <summary>
        /// Name of the item key label, used for source translations
        /// </summary>
        public string ItemKeyLabel => "Common_ItemKeyLabel";

        /// <summary>
        /// Name of the item key
        /// </summary>
        public string ItemKey => ItemModel.Item.ItemKey;

        /// <summary>
        /// Name of the item description label, used for source translations
        /// </summary>
        public string ItemDescLabel => "MeasureConfirm_ItemDesc";

        /// <summary>
        /// Description of the item
        /// </summary>
        public string ItemDesc => ItemModel.Item.Desc;

        /// <summary>
        /// A guidance message to the operator regarding the initial measures entry
        /// </summary>
        public string GuidanceMessage => "MeasureConfirm_GuidanceMessage";

        /// <summary>
        /// Exposes navigation abilities for use in MVVM
        /// </summary>
        public IPageNavigation PageNavigation => Resolver.Resolve<IPageNavigation>();

        /// <summary>
        /// The first measure
        /// </summary>
        public Measure Measure
        {
            get
            {
                // Caches the first measure of the item; null if the item has no measures, which
                // would make the constructor throw.
                _measure = _measure ?? ItemModel.Item.Measures.MeasureItems.FirstOrDefault();
                return _measure;
            }
        }

        private string _measureLabel = null;
        /// <summary>
        /// Label for the measure, includes the UOM to prepend it with a
        /// "How many (UOM)?" if the UOM is not empty.
        /// </summary>
        public string MeasureLabel
        {
            get
            {
                // Built once; later changes to the unit of measure are not picked up.
                if (_measureLabel == null)
                {
                    var uom = ItemModel.Item.UnitOfMeasure;
                    _measureLabel = string.IsNullOrEmpty(uom)
                        ? Localization.Format("Common_PromptFormat", Measure.MeasureName)
                        : Localization.Format("MeasureConfirm_Prompt", Measure.MeasureName, uom);
                }
                return _measureLabel;
            }
        }

        // Temporary storage for this page to catch new value user enters but for
        // whatever reason may not want to accept
        public Action OnSubmit { get; set; }
        public Action OnCancel { get; set; }

        private string measureValue;
        /// <summary>
        /// The value of the measure that should be stored in the model upon submission.
        /// </summary>
        public string MeasureValue
        {
            get
            {
                return measureValue;
            }
            set
            {
                measureValue = value;
                OnPropertyChanged("MeasureValue");
            }
        }

        /// <summary>
        /// Measure keyboard.  Specifically for iOS, where it doesn't default to NumericKeyboard
        /// </summary>
        public Keyboard MeasureValueKeyboard => Keyboard.Numeric;

        /// <summary>
        /// Reference to the Measure entry field on the view.  This is being added to help set
        /// focus back to the control when there are measure warnings and corrections needed based on
        /// configuration.
        /// </summary>
        public XFormEntryField MeasureEntry { get; set; }

        /// <summary>
        /// Represents whether to select all text on focus or not
        /// </summary>
        public bool SelectAllOnFocus => true;

        public ItemTierModel ItemModel { get; set; }

        /// <summary>
        /// Action to perform when the "Enter" button is clicked
        /// </summary>
        public Command SubmitButtonCommand => new Command(
            o => ConfirmExpectedMeasure());

        /// <summary>
        /// The value of the measure that was a warning when the user clicked submit. We don't want to submit
        /// again until they have a chance to view the warning and choose to change their measurement or confirm.
        /// If they update to a different value that is also a warning, we will just go to the confirmation again
        /// But if they enter the same value again we will consider it confirmed and attempt to submit again.
        /// </summary>
        public decimal? ValueToConfirm { get; set; }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="itemModel">Item model to confirm measure for</param>
        /// <param name="onSubmit">Callback on submit</param>
        /// <param name="onCancel">Callback on cancel</param>
        public ConfirmMeasureViewModel(ItemTierModel itemModel, Action onSubmit, Action onCancel)
        {
            ItemModel = itemModel;
            OnSubmit = onSubmit;
            OnCancel = onCancel;

            // The field starts from the actual value if there is one, otherwise from the planned
            // value.
            MeasureValue = Measure.FormatValue(Measure.ActualValue ?? Measure.PlannedValue);
        }

        public void Submit(decimal value)
        {
            Measure.ActualValue = value;
            // OnSubmit runs on a background thread, so the callback must not touch the UI
            // directly.
            Task.Run(() => {
                OnSubmit?.Invoke();
            });

            Device.BeginInvokeOnMainThread(
                async () => {
                    await Navigation.PopAsync();
            });
        }

        public void ConfirmExpectedMeasure()
        {
            double measureDbl = 0;
            if (StringUtil.ToDouble(MeasureValue, ref measureDbl))
            {
                decimal value;
                try
                {
                    // A value outside the range of decimal, such as a very large double, throws
                    // here and is reported as not convertible.
                    value = Convert.ToDecimal(measureDbl);
                }
                catch (Exception)
                {
                    // show dialog and clear the field
                    MeasureErrorAlert("Common_NoMeasureChanged", "Cannot convert measure value to double");
                    return;
                }

                // Zero is allowed. It also never reaches Log10 below, which would give negative
                // infinity for zero.
                if (value < 0)
                {
                    // show dialog and clear the field
                    MeasureErrorAlert("Common_NoMeasureChanged", "Measure value cannot be less than 0");
                    return;
                }

                // this is a limit on the number of digits of the measure, else they get convert RT error attempting to session update
                // in the server , since the parameter ends up being too long
                double maxLength = double.Parse(Localization.Format("MeasureConfirm_MaxLength"));
                // Counts the integer digits: 12345.6 gives floor(log10 + 1) = 5. Values under 1
                // give 0 or less and always pass.
                if (Math.Floor(Math.Log10(measureDbl) + 1) > maxLength)
                {
                    // show dialog and clear the field
                    MeasureErrorAlert(Localization.Format("MeasureConfirm_ValueIsTooLarge", maxLength), "Measure value cannot be longer than 15 digits");
                    return;
                }
                
                // A missing bound becomes the extreme of decimal, so the range test below only
                // checks the bounds that are set.
                decimal minValue = (Measure.MinValue != null) ? (decimal)Measure.MinValue : Decimal.MinValue;
                decimal maxValue = (Measure.MaxValue != null) ? (decimal)Measure.MaxValue : Decimal.MaxValue;

                // If global max is exceeded, always force correction
                if (value >= Config.MeasureMaximum)
                {
                    var message = "MeasureConfirm_InvalidMeasure";
                    var data = new List<object> { Measure.MeasureName, value, Config.MeasureMaximum };

                    var dlg = new ErrorDialog()
                    {
                        Message = message,
                        MessageData = data
                    };
                    dlg.Show();
                }
                // If they have already been warned that this value is out of a range, and still want to
                // proceed accept their confirmation and allow it.
                else if (ValueToConfirm != null && ValueToConfirm.Value == value)
                {
                    Submit(value);
                }
                // Check to see if it's a warning, and if so display instructions to confirm or correct
                else if (value < minValue || value > maxValue)
                {
                    // Set fields to be dynamic for messaging as any combination of min and max could be out of range
                    string message = "MeasureConfirm_OutOfRange";
                    var data = new List<object> { Measure.MeasureName, value };

                    // Picks the message by which bounds are set: both, only a maximum, or only a
                    // minimum.
                    if (minValue != Decimal.MinValue && maxValue != Decimal.MaxValue)
                    {
                        data.Add(minValue);
                        data.Add(maxValue);
                    }
                    else if (minValue == Decimal.MinValue)
                    {
                        message = "MeasureConfirm_ValueGreaterThan";
                        data.Add(maxValue);
                    }
                    else if (maxValue == Decimal.MaxValue)
                    {
                        message = "MeasureConfirm_ValueLessThan";
                        data.Add(minValue);
                    }

                    // Clear out the value in the entry field
                    MeasureValue = string.Empty;

                    var dlg = new WarningDialog()
                    {
                        Message = message,
                        MessageData = data,
                        OnOk = () => {
                            // The confirmation only arms after the warning is dismissed, and the
                            // field is already cleared, so the user has to type the value again.
                            ValueToConfirm = value;

                            // This needs to be here in the case of ConfirmExpectedMeasure being called
                            // via the callback in the OnPause event on the page.  This is so they are shown
                            // the warning modal but focus is not lost as before, and the decision will occur before
                            // leaving the page.  This is what will fail on iOS previously as the modal dialog cancels
                            // the entire operation - including the saving of the measures that are captured to that point.
                            MeasureEntry?.Focus();
                        }
                    };
                    dlg.Show();
                }
                else
                {
                    Submit(value);
                }
            }
            else
            {
                MeasureErrorAlert("Common_NoMeasureChanged", "Cannot convert measure value to double");
            }
        }

        private void MeasureErrorAlert(string dialogMessage, string logMessage = null)
        {
            // Any error cancels a pending confirmation, so a value that was warned about must be
            // warned about again.
            ValueToConfirm = null;
            if (!string.IsNullOrEmpty(logMessage))
            {
                Logger.Warning(logMessage);
            }

            // show a generic error and empty the field
            var dlg = new AlertDialog()
            {
                Title = "Common_MeasuresTitle",
                Message = dialogMessage,
                OnOk = () => { MeasureEntry?.Focus(); }
            };
            dlg.Show();
        }

        /// <summary>
        /// Invoke any onCancel callback when the back button or back navigation is triggered,
        /// and remove custom pages from the stack as confirm measure is not a custom page.
        /// </summary>
        public void OnBackButton()
        {
            // The cancel callback runs before the custom data pages are removed from the stack.
            OnCancel?.Invoke();
            Device.BeginInvokeOnMainThread(async () =>
            {
                await PageNavigation.RemovePagesOfTypeFromStackEnd(typeof(Mobile.FieldData.Interfaces.ICustomDataPage));
            });
        }
    }
}
