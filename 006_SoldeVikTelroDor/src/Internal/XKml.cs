using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class XKml
    {
        public static XName GetExtendedElement(string name) => XName.Get(name);
    }
}
