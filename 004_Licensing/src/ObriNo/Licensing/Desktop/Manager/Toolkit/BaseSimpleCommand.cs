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
    }

    public sealed class BaseSimpleCommand<TParam> : BaseCommand<TParam>
    {
        private Action<TParam> executeAction;
        private Func<TParam, bool> canExecute;
    }
}
