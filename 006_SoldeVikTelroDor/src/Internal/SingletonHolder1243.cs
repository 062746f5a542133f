using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1243
    {
        public static bool? vcy(XElement element, string name) => element.GetNullableBoolean(name);
    }
}
