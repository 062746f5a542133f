namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The validation of a parameter that has no validator of its own: an empty result for it.
/// </summary>
internal static class vpn
{
    public static IMessageLog drfc(IParameter parameter) => ValidationHelpers.CreateForTarget(parameter);
}
