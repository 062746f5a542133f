using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class ValueConverter
{
    public static string gjg(XAttribute attribute) => attribute?.Value;
}
