/*
 * Wraps an asynchronous delegate as an ICommand for bindings, with an optional predicate for
 * CanExecute. ICommand.Execute returns void, so Execute starts the work and returns without
 * letting the caller await it. ExecuteAsync is the overridable step between Execute and the
 * delegate.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class AsyncDelegateCommand : ICommand
    {
        protected readonly Predicate<object> _canExecute;
        protected Func<object, Task> _asyncExecute;

        public AsyncDelegateCommand(Func<object, Task> execute)
            : this(execute, null)
        {
        }
        public AsyncDelegateCommand(Func<object, Task> asyncExecute, Predicate<object> canExecute)
        {
            _asyncExecute = asyncExecute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public void ChangeCanExecute()
        {
            // Copying the handler to a local first keeps the null check and the call on the same
            // delegate if subscribers change in between.
            EventHandler changed = CanExecuteChanged;

            if (changed != null)
                changed(this, EventArgs.Empty);
        }

        public bool CanExecute(object parameter)
        {
            // Without a predicate the command is always executable.
            if (_canExecute == null)
                return true;
            return _canExecute(parameter);
        }

        public async void Execute(object parameter)
        {
            await ExecuteAsync(parameter);
        }

        /// <summary>
        /// Subclasses can override this to wrap the delegate call, since Execute always routes
        /// through it.
        /// </summary>
        protected virtual async Task ExecuteAsync(object parameter)
        {
            await this._asyncExecute(parameter);
        }
    }
}
