using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder167
{
    public static XElement fjgj(XElement element, List<string> names) => element.FirstElement(names);
}
