using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class AudioRouter
{
    public static StyleSelector egjc(XElement element) => StyleSelector.ReadSelector(element);
}
