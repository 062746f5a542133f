namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a GPX waypoint.
/// </summary>
internal static class GpxWayPointFactory
{
    public static GpxWayPoint Create(GpxContext context) => new GpxWayPoint(context);
}
