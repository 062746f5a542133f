using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a GPX feature's links.
/// </summary>
internal static class ChildItemsLoader
{
    public static IList<Link2> fiiq(GpxFeatureBase feature) => feature.Elements;
}
