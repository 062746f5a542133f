using SoldeVik.TelroDor.Tools.SmartCatalog;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Turns clipboard data into catalog item wrappers.
/// </summary>
internal static class Slot134
{
    public static ItemWrapper[] cosi(object data) => ClipboardItemConverter.ConvertToItemWrappers(data);
}
