using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3246
{
    public static XName cyjc(string name) => XName.Get(name);
}
