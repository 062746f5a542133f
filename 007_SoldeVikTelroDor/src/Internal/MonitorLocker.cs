using System.Threading;

namespace SoldeVik.TelroDor.Internal;

internal static class MonitorLocker
{
    public static void eqc(object syncRoot, ref bool lockTaken) => Monitor.Enter(syncRoot, ref lockTaken);
}
