namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the length labels overlay of the show-length tool.
/// </summary>
internal static class InstanceHolder1532
{
    public static IMapOverlay Create() => new LengthLabelOverlay();
}
