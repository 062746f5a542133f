namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a GPX route point.
/// </summary>
internal static class GpxRoutePointFactory
{
    public static GpxRoutePoint Create(GpxContext context) => new GpxRoutePoint(context);
}
