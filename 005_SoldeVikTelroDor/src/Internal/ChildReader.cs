namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a GPX context's main attributes.
/// </summary>
internal static class ChildReader
{
    public static LayerInfo[] fihe(GpxContext context) => context.MainAttributes;
}
