namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0523
{
    public static void SetInputIdFieldName(SplitPolygonsParameters parameters, string fieldName) => parameters.SourceIdFieldName = fieldName;
}
