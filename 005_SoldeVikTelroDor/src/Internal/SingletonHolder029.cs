namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Enables or disables an intersection-points writer.
/// </summary>
internal static class SingletonHolder029
{
    public static void SetOptions(FeatureClassPointWriter writer, bool enabled) => writer.IsEnabled = enabled;
}
