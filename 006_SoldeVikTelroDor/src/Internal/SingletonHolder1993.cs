using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1993
    {
        public static XElement vis(ExtendedDataContainer data) => data.ToXml();
    }
}
