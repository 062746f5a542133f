using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the text of an element's child of that name.
/// </summary>
internal static class ChildElementReader
{
    public static string fhoo(XElement element, string name) => element.GetStringValue(name);
}
