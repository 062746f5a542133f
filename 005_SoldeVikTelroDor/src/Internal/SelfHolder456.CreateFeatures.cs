namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether only the selected overlay features of a create-features run take part.
/// </summary>
internal static partial class SelfHolder456
{
    public static bool GetIsEnabled(CreateFeaturesParameters source) => source.IsEnabled;
}
