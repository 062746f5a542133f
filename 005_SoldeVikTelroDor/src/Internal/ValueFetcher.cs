using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads an extension's values from an element.
/// </summary>
internal static class ValueFetcher
{
    public static object[] fijq(ExtensionItemBase item, XElement element) => item.GetAttributeValues(element);
}
