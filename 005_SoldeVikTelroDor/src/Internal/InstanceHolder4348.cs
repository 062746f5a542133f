namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a parameter is enabled.
/// </summary>
internal static class InstanceHolder4348
{
    public static bool cueu(IParameter parameter) => parameter.Enabled;
}
