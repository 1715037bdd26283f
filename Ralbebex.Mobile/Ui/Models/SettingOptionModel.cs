/*
 * Holds one named on/off setting option; setting OptionValue stores the flag and then runs
 * ValueChangeCallback, if one is set.
 */
using System;

namespace Ralbebex.Mobile.Ui.Models
{
    public class SettingOptionModel
    {
        public string OptionName { get; set; }

        public string OptionKey { get; set; }

        public Action ValueChangeCallback { get; set; }

        bool ov;

        public bool OptionValue
        {
            get
            {
                return ov;
            }
            set
            {
                // The value is stored before the callback runs, so the callback reads the new
                // value; it runs on every set, even an unchanged one.
                ov = value;
                if (ValueChangeCallback != null)
                {
                    ValueChangeCallback();
                }               
            }
        }
    }
}
