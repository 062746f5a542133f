namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The input features of an intersection points task.
/// </summary>
internal static class zqw
{
    public static FeatureSource GetInput(FeatureClassTaskOptions options) => (FeatureSource)options.DataSource;
}
