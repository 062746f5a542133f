using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Runs a point writer.
/// </summary>
internal static class SingletonHolder030
{
    public static void Run(FeatureClassPointWriter writer, ICancelTracker cancelTracker, IToolMessages messages) => writer.ExportPoints(cancelTracker, messages);
}
