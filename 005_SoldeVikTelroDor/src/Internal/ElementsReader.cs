namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a GPX context's extensions.
/// </summary>
internal static class ElementsReader
{
    public static ExtensionItemBase[] fihq(GpxContext context) => context.Extensions;
}
