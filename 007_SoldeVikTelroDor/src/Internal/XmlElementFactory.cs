using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class XmlElementFactory
{
    public static XElement giq(string name) => new XElement(name);
}
