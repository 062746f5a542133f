namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder2818
{
    public static string GetCatalogPath(OutputFeatureClassParameter parameter) => parameter.Location;
    public static string GetName(OutputFeatureClassParameter parameter) => parameter.DatasetName;
}
