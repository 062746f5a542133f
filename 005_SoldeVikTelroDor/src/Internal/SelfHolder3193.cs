using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder3193
{
    public static void Report(ICancelTracker cancelTracker, int position) => cancelTracker?.SetPosition(position);
    public static void Report(ICancelTracker cancelTracker, long position) => cancelTracker?.SetPosition(position);
}
