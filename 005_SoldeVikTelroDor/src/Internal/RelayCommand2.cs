/*
 * Wraps a delegate pair as a WPF ICommand: Execute calls the action, and CanExecute asks the
 * predicate or returns true when none was given. Handlers attached to CanExecuteChanged go both to
 * a private event, raised by RequestRequery, and to CommandManager.RequerySuggested, so they also
 * fire on WPF's own requery passes.
 */
using System;
using System.Windows.Input;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class RelayCommand2 : ICommand
    {
        public event EventHandler CanExecuteChanged
        {
            add
            {
                this.localCanExecuteChanged += value;
                CommandManager.RequerySuggested += value;
            }

            remove
            {
                this.localCanExecuteChanged -= value;
                CommandManager.RequerySuggested -= value;
            }
        }

        private Action<object> execute;
        private Func<object, bool> canExecute;

        public void RequestRequery()
        {
            // Without a predicate the answer never changes, so no event is raised.
            if (canExecute != null)
                this.OnCanExecuteChanged();
        }

        protected void OnCanExecuteChanged()
        {
            // Copying the delegate to a local means the null check and the call see the same
            // handler list.
            EventHandler canExecuteChanged = this.localCanExecuteChanged;
            if (canExecuteChanged != null)
                canExecuteChanged(this, EventArgs.Empty);
        }

        private event EventHandler localCanExecuteChanged;

        public RelayCommand2(Action<object> execute, Func<object, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            this.execute(parameter);
        }
    }
}
