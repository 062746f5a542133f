namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0453
{
    public static void SetOutputWorkspacePath(SplitPolygonsParameters parameters, string workspacePath) => parameters.WorkspacePath = workspacePath;
}
