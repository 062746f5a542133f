namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder2336
{
    public static Polyline2 fgpo(byte[] bytes) => Polyline2.FromBytes(bytes);
}
