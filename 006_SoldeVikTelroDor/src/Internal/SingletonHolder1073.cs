using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1073
    {
        public static XAttribute vbq(XName name, object value) => new XAttribute(name, value);
    }
}
