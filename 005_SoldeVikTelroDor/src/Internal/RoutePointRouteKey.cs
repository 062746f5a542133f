namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the route a GPX route point belongs to.
/// </summary>
internal static class RoutePointRouteKey
{
    public static int Get(GpxRoutePoint point) => point.SourceId;
}
