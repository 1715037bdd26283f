/*
 * Represents one value of a form field. It wraps an IFieldDataValue and is tied to its Parent
 * FormFieldViewModel. For date-time controls the date part and the time part are kept separately;
 * changing either one rebuilds an invariant "yyyy-MM-ddTHH:mm:ss" string and writes it through
 * Value, which saves it via Parent unless the control is a combo or yes/no. SetCorrectModel finds
 * or builds the follow-up view model for the current value from Parent's follow-up definitions.
 * The Data setter reads Parent's control type, so Parent should be set before Data.
 */
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.Ui.Extensions;
using Ralbebex.Mobile.Ui.FieldData.Constants;
using Ralbebex.Mobile.Ui.FieldData.Utils;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Unity;
using Unity.Resolution;
using System;
using System.Linq;
using Xamarin.Forms;
using System.Globalization;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.FieldData.ViewModels
{
    public class FieldDataValueViewModel : FieldDataBaseViewModel
    {
        private static readonly string FORMAT_DATETIME_SEPARATOR = "T";
        private static readonly string FORMAT_DATE = "yyyy-MM-dd";
        private static readonly string FORMAT_TIME = "HH:mm:ss";
        /// <summary>
        /// TimeSpan custom formats need literal colons escaped; hh is the hours component, so 9h 5m
        /// 3s is written as 09:05:03.
        /// </summary>
        private static readonly string FORMAT_TIMESPAN = "hh\\:mm\\:ss";
        /// <summary>
        /// IsValidDateTime parses with this combined pattern; BuildDateTimeValue writes the same
        /// shape by joining the date format and the TimeSpan format.
        /// </summary>
        private static readonly string FORMAT_DATETIME = FORMAT_DATE + FORMAT_DATETIME_SEPARATOR + FORMAT_TIME;

        private bool _isSelected;
        private bool _valueIsFocused;
        private IFieldDataValue _data;
        /// <summary>
        /// A null part means it is unset; once either part has a value, Value is built from the
        /// parts and no longer comes from Data.
        /// </summary>
        private TimeSpan? _timeValue = null;
        private DateTime? _dateValue = null;
        private bool _valid = true;

        public FormFieldViewModel Parent { get; set; }

        public FollowUpFieldViewModel FollowUp { get; set; }

        /// <summary>
        /// Lazy means each image is loaded only on first use, once per instance.
        /// </summary>
        private Lazy<FileImageSource> FollowUpImageSource = new Lazy<FileImageSource>(() =>
            (FileImageSource)ImageUtil.GetImageSource("ic_action.png", false));

        private Lazy<FileImageSource> CurrentFollowUpImageSource = new Lazy<FileImageSource>(() =>
            (FileImageSource)ImageUtil.GetImageSource("FD_Forward.png", false));

        public override bool IsCurrentPage => Parent?.IsCurrentPage ?? base.IsCurrentPage;

        public FileImageSource FollowUpImage
        {
            // Returns nothing when the button is hidden; a repeatable field shows the action icon
            // on its non-current values and the forward icon on its current value, and a
            // non-repeatable field always shows the forward icon.
            get
            {
                if (!FollowUpButtonVisible)
                {
                    return null;
                }
                else if (Parent.Repeatable && Parent.CurrentValue != this)
                {
                    return FollowUpImageSource.Value;
                }
                else
                {
                    return CurrentFollowUpImageSource.Value;
                }
            }         
        }

        public bool IsSelected
        {
            get => _isSelected;
            private set
            {
                _isSelected = value;
                OnPropertyChanged();
            }
        }

        public void SetSelected(bool isSelected)
        {
            IsSelected = isSelected;
        }

        public bool ValueIsFocused
        {
            get => _valueIsFocused;
            set
            {
                if (_valueIsFocused != value)
                {
                    _valueIsFocused = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool IsValueFocusable
        {
            get
            {
                // Focus is only offered to an empty value of a scan control, or of a text control
                // marked scannable.
                return string.IsNullOrEmpty(Value)
                && (ControlTypes.GetControlType(Parent) == "SCAN" || (ControlTypes.GetControlType(Parent) == "TEXT" && Parent.Data.Scannable));
            }
        }

        /// <summary>
        /// This is a reference comparison with the last entry; it is false when Parent or Values is
        /// null or the list is empty.
        /// </summary>
        public bool IsLast => Parent?.Values?.LastOrDefault() == this;

        public void SetFocus()
        {
            // Making this value current comes before raising focus; the assignment is skipped when
            // it is already current.
            if (Parent.CurrentValue != this)
            {
                Parent.CurrentValue = this;
            }

            ValueIsFocused = true;
        }

        public bool IsValid
        {
            get => _valid;
            set
            {
                // The notification goes to the dependent BackgroundColor and
                // ShowFollowUpFormCommand rather than to IsValid itself.
                if (_valid != value)
                {
                    _valid = value;
                    OnPropertyChanged(nameof(BackgroundColor));
                    OnPropertyChanged(nameof(ShowFollowUpFormCommand));
                }
            }
        }

        public IFieldDataValue Data
        {
            get => _data;
            set
            {
                _data = value;
                if (_data != null)
                {
                    DateTime dateTime;
                    // Only a DATETIME control whose stored string matches the exact pattern fills
                    // the parts; for any other input both parts keep their previous state.
                    if (ControlTypes.GetControlType(Parent) == "DATETIME" && IsValidDateTime(_data.Value, out dateTime))
                    {
                        _timeValue = dateTime.TimeOfDay;
                        _dateValue = dateTime;
                    }

                    // DatabaseId follows the entity id; it is later used for SaveValue and as the
                    // follow-up's ValueId.
                    DatabaseId = _data.Id;
                }
            }
        }

        private bool IsValidDateTime(string value, out DateTime datetime)
        {
            // This is an exact, invariant parse, so a string without seconds or with a different
            // separator fails.
            return DateTime.TryParseExact(value, FORMAT_DATETIME, CultureInfo.InvariantCulture, DateTimeStyles.None, out datetime);
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public TimeSpan TimeValue
        {
            get
            {
                // Reading an unset time stores the current time of day without notifying, and from
                // then on Value is built from the parts instead of Data.
                if (!_timeValue.HasValue)
                {
                    _timeValue = DateTime.Now.TimeOfDay;
                }

                return _timeValue.Value;
            }
            set
            {
                _timeValue = value;
                OnPropertyChanged();
                UpdateDateTimeValue();
            }
        }

        public DateTime? DateValue
        {
            get => _dateValue;
            set
            {
                _dateValue = value;
                OnPropertyChanged();
                UpdateDateTimeValue();
            }
        }

        public virtual string Value
        {
            get
            {
                // The date-time parts come first; otherwise the label wins when it is present, so
                // Value "A1" with Label "Alpha" reads "Alpha".
                if (_dateValue.HasValue || _timeValue.HasValue)
                {
                    return BuildDateTimeValue();
                }
                else
                {
                    if (string.IsNullOrEmpty(Data.Label))
                    {
                        return Data.Value;
                    }
                    else
                    {
                        return Data.Label;
                    }
                }
            }
            set
            {
                // The comparison is against Data.Value, not against the getter's result, which may
                // be the label.
                if (value != Data.Value)
                {
                    Data.Value = value;

                    if (ControlTypes.GetControlType(Parent) != "COMBO" &&
                        ControlTypes.GetControlType(Parent) != "YESNO")
                    {
                        // Combo and yes/no values are not saved by this setter.
                        Parent.SaveValue(DatabaseId, Data.Value, Data.Scanned);
                    }

                    Parent.ClearValidationMessage();
                }
            }
        }

        private void UpdateDateTimeValue()
        {

            // The Value setter raises no property change, so the notification is raised here
            // explicitly.
            Value = BuildDateTimeValue();
            OnPropertyChanged(nameof(Value));
        }

        private string BuildDateTimeValue()
        {
            try
            {
                // Date plus 14:30:00 gives the date, "T", then "14:30:00"; a time-only value gives
                // just "14:30:00".
                if (_dateValue.HasValue && _timeValue.HasValue)
                {
                    return DateToString() + FORMAT_DATETIME_SEPARATOR + TimeToString();
                }
                else if (_dateValue.HasValue)
                {
                    return DateToString();
                }
                else if (_timeValue.HasValue)
                {
                    return TimeToString();
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "DateTime error");
            }

            // This is reached when neither part is set or formatting throws, and it returns
            // DateTimeUtil's rendering of default(DateTime).
            return DateTimeUtil.ToValidwGLNDateTimeStr(default(DateTime), false);
        }

        private string DateToString()
        {
            return _dateValue.Value.ToString(FORMAT_DATE, CultureInfo.InvariantCulture);
        }

        private string TimeToString()
        {
            return _timeValue.Value.ToString(FORMAT_TIMESPAN, CultureInfo.InvariantCulture);
        }

        public bool YesNoValue => Value.BoolParser();

        public bool FollowUpButtonVisible
        {
            get
            {
                // The button is visible only when Parent has at least one non-null follow-up
                // definition and this value already holds a FollowUp.
                if (Parent.FupFields != null)
                {
                    if (Parent.FupFields.Any(f => f != null))
                        return FollowUp != null;
                }
                return false;
            }
        }

        public Color BackgroundColor => Formatter.GetColor(IsValid ? "FD_Valid_BackgroundColor" : "FD_Invalid_BackgroundColor");

        public FollowUpFieldViewModel SetCorrectModel()
        {
            if (Parent.FupFields == null)
            {
                return null;
            }
            else if (FollowUp != null)
            {
                // An existing follow-up is reused when it has no OnSelect or matches Value
                // ignoring case; a mismatch falls through and a new one is built.
                if (string.IsNullOrEmpty(FollowUp.OnSelect) || Value.ToLower() == FollowUp.OnSelect.ToLower())
                {
                    FollowUp.Fields.ForEach(f => f.ParentFollowUp = FollowUp);
                    FollowUp.ParentField = Parent;
                    FollowUp.ValueId = DatabaseId;
                    return FollowUp;
                }
            }

            // Takes the first definition that has no OnSelect or whose OnSelect equals Value in
            // upper case, whichever comes first in order.
            var originalFollowUp = Parent.FupFields.FirstOrDefault(f => (!string.IsNullOrWhiteSpace(f.OnSelect) && f.OnSelect.ToUpper() == Value.ToUpper()) || string.IsNullOrWhiteSpace(f.OnSelect));
            if (originalFollowUp == null)
            {
                return null;
            }

            // Lookup order: by OnSelect under ParentId, then under TemplateParentId; then by PId
            // under ParentId only if still null, then under TemplateParentId if null or without
            // fields.
            var fup = DatabaseService.GetFollowUpByOnSelect(originalFollowUp.ParentId, OwnerId, originalFollowUp.OnSelect);
            if (fup == null || !fup.Fields.Any())
            {
                fup = DatabaseService.GetFollowUpByOnSelect(originalFollowUp.Data.TemplateParentId, OwnerId, originalFollowUp.OnSelect);
            }

            if (fup == null)
            {
                fup = DatabaseService.GetFollowUpByPid(originalFollowUp.ParentId, OwnerId, originalFollowUp.PId);
            }

            if (fup == null || !fup.Fields.Any())
            {
                fup = DatabaseService.GetFollowUpByPid(originalFollowUp.Data.TemplateParentId, OwnerId, originalFollowUp.PId);
            }

            if (fup == null)
            {
                return null;
            }

            // The view model is built over the object Clone returns, not over the looked-up
            // follow-up itself.
            var newFup = fup.Clone();

            // The override names must match the FollowUpFieldViewModel constructor parameters
            // dbField and ownerId; the container supplies the remaining IUnityContainer argument.
            FollowUp = Container.Resolve<FollowUpFieldViewModel>(new ParameterOverride("dbField", newFup), new ParameterOverride("ownerId", OwnerId));
            FollowUp.ParentField = Parent;
            FollowUp.Fields.ForEach(f =>
            {
                f.ParentFollowUp = FollowUp;
                // Defaults are applied only to a newly built follow-up; a reused one keeps its
                // current values.
                f.SetCurrentToDefault();
            });

            FollowUp.ValueId = DatabaseId;

            return FollowUp;
        }

        public void RefreshIcon()
        {
            // These names are passed as strings, so they must be kept in step with the property
            // names.
            OnPropertyChanged("FollowUpImage");
            OnPropertyChanged("FollowUpButtonVisible");
        }

        public Command ShowFollowUpFormCommand
        {
            get
            {
                // Each read creates a new Command; the first tap makes this value current, and a
                // tap on the already-current value of an editable parent moves focus to the next
                // field.
                return new Command(() =>
                {
                    if (Parent.CurrentValue != this)
                    {
                        SetParentValToThis();
                    }
                    else
                    {
                        if (!Parent.ReadOnly)                        
                            FdFocusUtil.FocusNextFocusableField(Parent, true, false, true, 500);                        
                    }
                });
            }
        }

        public void SetParentValToThis()
        {
            Parent.CurrentValue = this;
        }

        public void Clear()
        {
            // The parts are reset first so the Value setter no longer builds from them; the setter
            // then saves "" if Data.Value differed.
            _dateValue = null;
            _timeValue = null;
            Value = "";
        }
    }
}
