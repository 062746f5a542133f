namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether an intersection points task compares z values.
/// </summary>
internal static class SingletonHolder028
{
    public static bool GetParameter(FeatureClassTask task) => task.Enabled;
}
