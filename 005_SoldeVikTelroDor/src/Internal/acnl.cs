using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The inner boundaries of a KML polygon.
/// </summary>
internal static class acnl
{
    public static List<LinearRing> efak(Polygon3 polygon) => polygon.InnerBoundaries;
}
