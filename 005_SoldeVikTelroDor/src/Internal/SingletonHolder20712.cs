namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder20712
{
    public static Origin CreateOrigin() => new Origin();
}
