namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder44211
{
    public static void SetInputFlag(SplitPolygonsOperation operation, bool hasZ) => operation.HasZ = hasZ;
}
