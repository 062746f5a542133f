namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a GPX context's link attributes.
/// </summary>
internal static class ValueReader
{
    public static LayerInfo[] fhte(GpxContext context) => context.LinkAttributes;
}
