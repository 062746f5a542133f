namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether only the selected input features take part.
/// </summary>
internal static class SelfHolder0973
{
    public static bool GetSelectionOnly(CreateFeaturesParameters parameters) => parameters.UseSelection;
}
