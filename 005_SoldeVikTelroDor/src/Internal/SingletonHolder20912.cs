namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder20912
{
    public static void SetAngle(Origin origin, double angle) => origin.Y = angle;
}
