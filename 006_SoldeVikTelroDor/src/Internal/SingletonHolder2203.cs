using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2203
    {
        public static string vki(XAttribute attribute) => attribute.Value;
    }
}
