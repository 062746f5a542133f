using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder091
{
    public static void fjan(ExtendedDataSet data, XElement element) => data.LoadFrom(element);
}
