using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether an element holds an extension.
/// </summary>
internal static class AttributeFilter2
{
    public static bool fieu(ExtensionItemBase item, XElement element) => item.HasElement(element);
}
