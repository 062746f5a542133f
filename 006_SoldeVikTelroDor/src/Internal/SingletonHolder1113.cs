using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1113
    {
        public static XElement vby(XName name, object content) => new XElement(name, content);
    }
}
