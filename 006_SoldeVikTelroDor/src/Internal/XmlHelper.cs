using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class XmlHelper
    {
        public static XAttribute TryGetAttribute(XElement element, string name) => element.Attribute(name);

        public static Geometry2 ToAbstractGeometry(XElement element) => Geometry2.CreateInstance(element);
    }
}
