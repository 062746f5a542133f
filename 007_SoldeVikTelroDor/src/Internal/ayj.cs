using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class ayj
{
    public static XElement[] gwk(List<XElement> elements) => elements.ToArray();
}
