using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1933
    {
        public static void vig(ExtendedDataContainer data, XElement element) => data.ReadXml(element);
    }
}
