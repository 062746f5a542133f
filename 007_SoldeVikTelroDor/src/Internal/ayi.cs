using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class ayi
{
    public static void gwi(List<XElement> elements, XElement element) => elements.Add(element);
}
