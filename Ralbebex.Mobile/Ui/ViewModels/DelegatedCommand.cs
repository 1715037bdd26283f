/*
 * Adapts two delegates into an ICommand so bindings can run and gate an action. The constructor
 * rejects null for either delegate, and CanExecuteChanged is raised only when ChangeCanExecute is
 * called.
 */
using System;
using System.Windows.Input;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class DelegatedCommand : ICommand
    {
        private readonly Action<object> execute;

        private readonly Func<object, bool> canExecute;

        public DelegatedCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            if (execute == null) {
                throw new ArgumentNullException("execute");
            }
            if (canExecute == null) {
                throw new ArgumentNullException("canExecute");
            }
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public void ChangeCanExecute()
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot leave a null invocation.
            EventHandler canExecuteChanged = CanExecuteChanged;
            if (canExecuteChanged != null) {
                canExecuteChanged.Invoke(this, EventArgs.Empty);
            }
        }

        public bool CanExecute(object parameter)
        {
            return canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
