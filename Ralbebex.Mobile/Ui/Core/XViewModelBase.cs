using System.Collections.Generic;
using Ralbebex.Mobile.Core.ViewModels;
using Unity;
using GARVEVEX.Foundation.Core.UnityExt;
using Xamarin.Forms;
using Ralbebex.Mobile.Ui.Core.Extensions;

namespace Ralbebex.Mobile.Ui.Core
{
    /// <summary>
    /// It defines an extended base view model
    /// </summary>
    public abstract class XViewModelBase : XPropertyChangedBase
    {
        /// <summary>
        /// It gets the flag indicating if the view model has any error
        /// </summary>
        public bool HasErrors => Errors.Count > 0;

        /// <summary>
        /// It gets the last consolidated message for all fields
        /// </summary>
        public string ErrorMessage => GetErrorForField(string.Empty);

        /// <summary>
        /// It gets the flag indicating if the view model is valid
        /// </summary>
        public virtual bool IsValid => !HasErrors;

        /// <summary>
        /// It gets the error for a specific field
        /// </summary>
        /// <param name="name">the field name</param>
        /// <returns>the error message</returns>
        public string GetErrorForField(string name)
        {
            // A field with no error gives an empty string rather than null, so label bindings can
            // use the result directly.
            if (!Errors.TryGetValue(name, out var message)) return string.Empty;
            // Stored messages are treated as localization keys and are translated only when they
            // are read.
            return Localization.GetString(message);
        }

        /// <summary>
        /// It notifies that the view model state has changed
        /// </summary>
        protected virtual void NotifyViewModelErrorState()
        {
            // HasErrors, ErrorMessage and IsValid are computed properties, so they must be raised
            // by hand after every change to Errors.
            OnPropertyChanged(nameof(HasErrors));
            OnPropertyChanged(nameof(ErrorMessage));
            OnPropertyChanged(nameof(IsValid));
        }
        /// <summary>
        /// IT validates the vie model
        /// </summary>
        /// <returns>the flag indicating if the view model is valid</returns>
        public virtual bool Validate()
        {
            // Without an override this only reports the current state; it does not check any
            // fields.
            return IsValid;
        }
        /// <summary>
        /// It validates a condition
        /// </summary>
        /// <param name="condition">the condition to validate</param>
        /// <param name="message">the message error in case of invalid state</param>
        /// <param name="field">the field name</param>
        /// <returns>the flat indicating if the validation is valid</returns>
        public bool Validate(bool condition, string message, string field = "")
        {
            // Only one message is kept per field, so a newer failure replaces the older one. The
            // empty field name holds the form-wide message that ErrorMessage shows.
            if (condition) Errors.Remove(field);
            else Errors[field] = message;

            // This notification runs whether the state changed or not, so repeated checks still
            // raise property changes.
            NotifyViewModelErrorState();
            return condition;
        }

        #region errors
        /// <summary>
        /// It sets an error using a message
        /// </summary>
        /// <param name="message">the error message</param>
        /// <param name="args">the arguments for the message</param>
        public void SetError(string message, params object[] args)
        {
            // The message is formatted here and then stored under the empty field, where
            // GetErrorForField passes it through Localization.GetString again.
            Validate(false, Localization.Format(message, args));
        }

        /// <summary>
        /// It clear the view model errors
        /// </summary>
        /// <param name="condition">the condition having to be checked before cleaning dataO</param>
        /// <returns>the result of the condition</returns>
        public bool ClearErrors(bool condition = true)
        {
            // A false condition leaves every error in place and raises no notification.
            if (condition)
            {
                // This clears the field errors and the form-wide message together.
                Errors.Clear();
                NotifyViewModelErrorState();
            }

            // Returning the condition lets a caller clear errors and branch on the same result.
            return condition;
        }
        #endregion

        /// <summary>
        /// It gets the color used for information
        /// </summary>
        public Color InfoColour => App.GetResourceColor("SecondaryActionColor");
        /// <summary>
        /// It gets the color used for errors
        /// </summary>
        public Color ErrorColour => App.GetResourceColor("WarningTextColor");
        /// <summary>
        /// It gets the dependency injection container
        /// </summary>
        public IUnityContainer Container { get; } = Resolver.Resolve<IUnityContainer>();
        /// <summary>
        /// It gets the errors
        /// </summary>
        private Dictionary<string, string> Errors { get; } = new Dictionary<string, string>();
    }
}
