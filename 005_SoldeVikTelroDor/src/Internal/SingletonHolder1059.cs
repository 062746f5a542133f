using System;
using System.Windows.Threading;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Queues an action on a dispatcher.
/// </summary>
internal static class SingletonHolder1059
{
    public static DispatcherOperation dijs(Dispatcher dispatcher, DispatcherPriority priority, Action action) => dispatcher.BeginInvoke(priority, action);
}
