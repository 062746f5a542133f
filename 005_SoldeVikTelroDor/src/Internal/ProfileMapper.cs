namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The overlay features of an intersection points task.
/// </summary>
internal static class ProfileMapper
{
    public static FeatureSource GetOverlay(FeatureClassTaskOptions options) => options.OverlayRows;
}
