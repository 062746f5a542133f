using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1103
    {
        public static XElement vbw(XName name) => new XElement(name);
    }
}
