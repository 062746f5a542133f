using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3046
{
    public static XElement cyho(XName name, object content) => new XElement(name, content);
}
