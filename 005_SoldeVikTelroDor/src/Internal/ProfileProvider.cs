namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether an intersection points task reads the selected overlay features only.
/// </summary>
internal static class ProfileProvider
{
    public static bool GetOverlayUseSelection(FeatureClassTaskOptions options) => options.OverlayUseSelection;
}
