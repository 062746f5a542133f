namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The tolerance distance of a create-features run.
/// </summary>
internal static class SelfHolder1013
{
    public static Distance GetOptions(CreateFeaturesParameters parameters) => parameters.Options;
}
