using System;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using Xamarin.Forms;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Ui.Core.Utils;

namespace Ralbebex.Mobile.Ui.Core
{
    /// <summary>
    /// It defines an extended view model having basic commands for submit
    /// </summary>
    public abstract class XViewModel : XViewModelBase
    {
        /// <summary>
        /// It gets the text for the button ing the commands for submit
        /// </summary>
        public virtual string SubmitButtonText { get { return Localization.GetString("Common_Submit"); } }
        /// <summary>
        /// It gets the command for submit
        /// </summary>
        public Command SubmitButtonCommand { get; } 
        /// <summary>
        /// It gets or sets the navigation service
        /// </summary>
        protected internal IPageNavigation Navigation { get; internal set; } = Resolver.Resolve<IPageNavigation>();
        #region construction

        /// <summary>
        /// It creates a new instance
        /// </summary>
        public XViewModel()
        {
            // The submit command ignores a second tap within 2 seconds of the last accepted one,
            // and it is enabled only while the view model has no errors.
            SubmitButtonCommand = BuildCommand(OnSubmit, CanSubmit, 2);
        }
        #endregion

        #region commands factory methods
        /// <summary>
        /// It builds a new command with a 'delay'
        /// </summary>
        /// <param name="execute">the command using a object parameter</param>
        /// <param name="canExecute">it gets the flag indicating if execution is possible, default is true</param>
        /// <param name="delay">time to delay the execution in seconds, default is 2</param>
        /// <returns>the new command</returns>
        protected Command BuildCommand(Action<object> execute, Func<object, bool> canExecute = null, double delay = 2)
        {
            // All commands built here share the single LastActionTime field, so an accepted tap on
            // any one of them also blocks the others for the delay.
            return new Command(p =>
            {
                // ActionUtil.CanRespond takes LastActionTime by ref, so the gate time can be read
                // and moved forward inside the call.
                if (ActionUtil.CanRespond(ref LastActionTime, delay))
                {
                    // Taps inside the delay window are dropped and never queued.
                    execute(p);
                }
            }, canExecute ?? (p => true)); 
        }
        /// <summary>
        /// It builds a new command with a 'delay'
        /// </summary>
        /// <param name="execute">the command</param>
        /// <param name="canExecute">it gets the flag indicating if execution is possible, default is true</param>
        /// <param name="delay">time to delay the execution in seconds, default is 2</param>
        /// <returns>the new command</returns>
        protected Command BuildCommand(Action execute, Func<bool> canExecute = null, double delay = 2)
        {
            // A null canExecute means the command is always enabled, matching the object-based
            // overload.
            return BuildCommand(p => execute(), p => canExecute?.Invoke() ?? true, delay);
        }
        #endregion

        #region commands actions
        /// <summary>
        /// it gets if a submit has to be done
        /// </summary>
        /// <param name="parameter">a parameter for submit</param>
        /// <returns>true if it is possible to do a submit</returns>
        protected virtual bool CanSubmit(object parameter)
        {
            // Derived view models that override IsValid also change when submit is enabled.
            return IsValid;
        }
        /// <summary>
        /// It submits the content
        /// </summary>
        /// <param name="parameter">a parameter for submit</param>
        protected virtual void OnSubmit(object parameter)
        {
        }
        #endregion

        /// <summary>
        /// It notifies view model error state and the commands in charge to do the submit
        /// </summary>
        protected override void NotifyViewModelErrorState()
        {
            // The base notification has to run first so bindings see the new HasErrors and IsValid
            // values together with the new button state.
            base.NotifyViewModelErrorState();
            // Command never re-queries CanSubmit by itself, so without this call the button keeps
            // its old enabled state after errors change.
            SubmitButtonCommand.ChangeCanExecute();
        }
        /// <summary>
        /// It keeps the last time of an action
        /// </summary>
        protected DateTime LastActionTime = DateTime.MinValue;
    }
}
