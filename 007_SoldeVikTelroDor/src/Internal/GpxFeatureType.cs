namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The feature types of a GPX file, as output features.
/// </summary>
public enum GpxFeatureType
{
    WayPoint = 0,
    Route,
    RoutePoint,
    Track,
    TrackPoint
}
