namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a GPX track point.
/// </summary>
internal static class GpxTrackPointFactory
{
    public static GpxTrackPoint Create(GpxContext context) => new GpxTrackPoint(context);
}
