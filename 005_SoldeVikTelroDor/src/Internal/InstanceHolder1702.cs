namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the vertices overlay of the show-nodes tool.
/// </summary>
internal static class InstanceHolder1702
{
    public static IMapOverlay Create() => new NodeOverlaySymbol();
}
