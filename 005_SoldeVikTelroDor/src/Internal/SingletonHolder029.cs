namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets whether a point writer compares z values.
/// </summary>
internal static class SingletonHolder029
{
    public static void SetOptions(FeatureClassPointWriter writer, bool isEnabled) => writer.IsEnabled = isEnabled;
}
