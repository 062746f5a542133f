namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether an intersection points task reads the selected input features only.
/// </summary>
internal static class zqx
{
    public static bool GetUseSelection(FeatureClassTaskOptions options) => options.UseSelection;
}
