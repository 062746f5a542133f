using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a GPX route's points.
/// </summary>
internal static class RoutePointsSetter
{
    public static void SetPoints(GpxRoute route, IList<IPoint2D> points) => route.RoutePoints = points;
}
