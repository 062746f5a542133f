namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the direction arrows overlay of the show-directions tool.
/// </summary>
internal static class InstanceHolder1312
{
    public static IMapOverlay GetInstance() => new SymbolOverlay();
}
