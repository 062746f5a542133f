namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a GPX context's metadata attributes.
/// </summary>
internal static class ExtraReader
{
    public static LayerInfo[] fihi(GpxContext context) => context.MetadataAttributes;
}
