using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class FirstValueSource
{
    public static int fija(List<XElement> elements) => elements.Count;
}
