namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0353
{
    public static string GetWorkspacePath(OutputFeatureClassParameter parameter) => parameter.Workspace;
    public static string GetInheritGeometryType(OutputFeatureClassParameter parameter) => parameter.Workspace;
}
