using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1473
    {
        public static bool ves(XElement element) => element.HasElements;
    }
}
