namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder44311
{
    public static void SetSplitFlag(SplitPolygonsOperation operation, bool hasM) => operation.HasM = hasM;
}
