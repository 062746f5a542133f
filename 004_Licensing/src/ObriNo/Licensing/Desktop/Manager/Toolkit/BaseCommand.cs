/*
 * Bases of the toolkit commands: ICommand over a parameterless or a typed Execute/CanExecute.
 * WPF asks again whether they can run when CommandManager suggests it.
 */
namespace ObriNo.Licensing.Desktop.Manager.Toolkit
{
    using System;
    using System.Windows.Input;

    public abstract class BaseCommand : ICommand
    {
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public abstract bool CanExecute();

        public abstract void Execute();

        bool ICommand.CanExecute(object parameter)
        {
            return this.CanExecute();
        }

        void ICommand.Execute(object parameter)
        {
            this.Execute();
        }
    }

    public abstract class BaseCommand<TParam> : ICommand
    {
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public abstract bool CanExecute(TParam parameter);

        public abstract void Execute(TParam parameter);

        bool ICommand.CanExecute(object parameter)
        {
            return this.CanExecute((TParam)parameter);
        }

        void ICommand.Execute(object parameter)
        {
            this.Execute((TParam)parameter);
        }
    }
}
