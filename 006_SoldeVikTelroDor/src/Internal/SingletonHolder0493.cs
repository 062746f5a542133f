using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0493
    {
        public static void uxd(XElement element, object content) => element.Add(content);
    }
}
