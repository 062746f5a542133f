namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder1997
{
    public static long fgmy(GeometryKind kind) => kind.ToShapeCode();
}
