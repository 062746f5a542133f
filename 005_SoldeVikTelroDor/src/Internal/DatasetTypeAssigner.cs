namespace SoldeVik.TelroDor.Internal;

internal static class DatasetTypeAssigner
{
    public static void SetDatasetType(DatasetOptions options, XtDatasetType datasetType) => options.DatasetType = datasetType;
}
