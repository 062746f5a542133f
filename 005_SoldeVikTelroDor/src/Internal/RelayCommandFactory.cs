using System;
using System.Windows.Input;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates a command over the actions given.
/// </summary>
internal static class RelayCommandFactory
{
    public static ICommand Create(Action<object> execute, Func<object, bool> canExecute) => new RelayCommand2(execute, canExecute);
}
