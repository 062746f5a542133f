namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether an intersection-points task is enabled.
/// </summary>
internal static class SingletonHolder028
{
    public static bool GetParameter(FeatureClassTask task) => task.Enabled;
}
