namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates altitude options.
/// </summary>
internal static class InstanceHolder3522
{
    public static AltitudeOptions eehm() => new AltitudeOptions();
}
