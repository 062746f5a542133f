using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder190
{
    public static XElement fjid(SimpleData data) => data.ToXElement();
}
