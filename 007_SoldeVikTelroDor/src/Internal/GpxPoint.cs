namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A GPX point feature (waypoint, route point, track point).
/// </summary>
public interface GpxPoint : GpxFeature
{
    double Latitude { get; }

    double Longitude { get; }

    double? Elevation { get; }
}
