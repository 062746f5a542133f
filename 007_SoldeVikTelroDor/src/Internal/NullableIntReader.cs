using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class NullableIntReader
{
    public static int? Read(XElement element, string name) => element.IntValueOrNull(name);
}
