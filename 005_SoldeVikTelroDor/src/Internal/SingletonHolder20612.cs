namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder20612
{
    public static double GetAngle(AlignmentSettings settings) => settings.Angle;
}
