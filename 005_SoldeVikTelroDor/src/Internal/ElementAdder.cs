using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Puts a link in a GPX feature's link slot.
/// </summary>
internal static class ElementAdder
{
    public static void fije(IList<Link2> links, int index, Link2 link) => links[index] = link;
}
