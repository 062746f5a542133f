using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads an element at an index.
/// </summary>
internal static class ValueAtSource
{
    public static XElement fijc(List<XElement> elements, int index) => elements[index];
}
