using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1013
    {
        public static string vbe(XElement element) => element.Value;
    }
}
