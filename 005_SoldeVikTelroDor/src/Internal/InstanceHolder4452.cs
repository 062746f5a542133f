namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads an altitude's value.
/// </summary>
internal static class InstanceHolder4452
{
    public static double eeoq(AltitudeOptions options) => options.AltitudeValue;
}
