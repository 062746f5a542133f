using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2193
    {
        public static XAttribute vkg(XElement element, string name) => element.Attribute(name);
    }
}
