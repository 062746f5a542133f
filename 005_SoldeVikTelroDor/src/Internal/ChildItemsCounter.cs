using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Counts a GPX feature's link slots.
/// </summary>
internal static class ChildItemsCounter
{
    public static int fiiy(IList<Link2> links) => links.Count;
}
