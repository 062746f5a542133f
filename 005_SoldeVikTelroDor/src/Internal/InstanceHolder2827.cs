using System.Windows.Input;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether a command can execute.
/// </summary>
internal static class InstanceHolder2827
{
    public static void csfc(CanExecuteRoutedEventArgs e, bool canExecute) => e.CanExecute = canExecute;
}
