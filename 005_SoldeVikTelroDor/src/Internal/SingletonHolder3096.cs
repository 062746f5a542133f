using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3096
{
    public static void cyhy(XContainer container, object content) => container.Add(content);
}
