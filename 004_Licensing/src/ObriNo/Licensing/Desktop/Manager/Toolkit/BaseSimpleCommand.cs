/*
 * Sealed commands that keep their behaviour in delegate fields, one set parameterless and one
 * taking a typed parameter with a bool predicate.
 */
namespace ObriNo.Licensing.Desktop.Manager.Toolkit
{
    using System;

    public sealed class BaseSimpleCommand : BaseCommand
    {
        private Action canExecute;
        private Func<bool> canExecute2;

        public BaseSimpleCommand(Action execute, Func<bool> canExecute = null)
        {
            this.canExecute = execute;
            this.canExecute2 = canExecute;
        }

        public override bool CanExecute() => this.canExecute2 == null || this.canExecute2();

        public override void Execute() => this.canExecute();
    }

    public sealed class BaseSimpleCommand<TParam> : BaseCommand<TParam>
    {
        private Action<TParam> executeAction;
        private Func<TParam, bool> canExecute;

        public BaseSimpleCommand(Action<TParam> execute, Func<TParam, bool> canExecute = null)
        {
            this.executeAction = execute;
            this.canExecute = canExecute;
        }

        public override bool CanExecute(TParam parameter) => this.canExecute == null || this.canExecute(parameter);

        public override void Execute(TParam parameter) => this.executeAction(parameter);
    }
}
