namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0343
{
    public static string GetName(OutputFeatureClassParameter parameter) => parameter.DatasetName;
    public static string GetDataDefinitionFilter(OutputFeatureClassParameter parameter) => parameter.DatasetName;
}
