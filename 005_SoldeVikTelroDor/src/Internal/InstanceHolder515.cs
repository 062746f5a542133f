namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the altitude offset in meters.
/// </summary>
internal static class InstanceHolder515
{
    public static void eeua(AltitudeOptions options, double offsetInMeters) => options.OffsetInMeters = offsetInMeters;
}
