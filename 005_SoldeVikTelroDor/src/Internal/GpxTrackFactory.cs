namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a GPX track.
/// </summary>
internal static class GpxTrackFactory
{
    public static GpxTrack Create(GpxContext context) => new GpxTrack(context);
}
