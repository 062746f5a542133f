using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Writes an extension's values as an element.
/// </summary>
internal static class ValueBuilder
{
    public static XElement fijg(ExtensionItemBase item, object[] values) => item.BuildElement(values);
}
