namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads an altitude's offset in meters.
/// </summary>
internal static class InstanceHolder4462
{
    public static double eeos(AltitudeOptions options) => options.OffsetInMeters;
}
