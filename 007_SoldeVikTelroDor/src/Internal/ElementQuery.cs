using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class ElementQuery
{
    public static bool gio(XElement element, string name) => element.ElementValueEquals(name);

    public static bool HasName(XElement element, string name) => element.ElementValueEquals(name);

    public static bool IsElement(XElement element, string name) => element.ElementValueEquals(name);
}
