namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The extension schemas a GPX feature type can carry (Garmin GPX extensions v3 and v2, track point v1/v2, waypoint v1).
/// </summary>
internal static class ElementTemplates
{
    public static ElementTemplate CreateWayPointTemplate1() => new TableSchema();

    public static ElementTemplate CreateWayPointTemplate2() => new GpxV2PointExtensions();

    public static ElementTemplate CreateWayPointTemplate3() => new GarminWaypointExtension();

    public static ElementTemplate CreateRouteTemplate1() => new ToggleSchema();

    public static ElementTemplate CreateRouteTemplate2() => new GpxV2FlagExtensions();

    public static ElementTemplate CreateRoutePointTemplate() => new DocumentSchema();

    public static ElementTemplate CreateTrackTemplate() => new ListSchema();

    public static ElementTemplate CreateTrackPointTemplate1() => new RangeSchema();

    public static ElementTemplate CreateTrackPointTemplate2() => new GpxV2ValueExtensions();

    public static ElementTemplate CreateTrackPointTemplate3() => new TrackPointExtensionV1();

    public static ElementTemplate CreateTrackPointTemplate4() => new TrackPointExtensionV2();
}
