using System.Threading;

namespace SoldeVik.TelroDor.Internal;

internal static class MonitorExiter
{
    public static void eqs(object syncRoot) => Monitor.Exit(syncRoot);
}
