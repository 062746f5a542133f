using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder097
{
    public static XElement fjaz(ExtendedDataSet data) => data.ToXml();
}
