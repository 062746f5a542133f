namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The dataset types a dataset list takes.
/// </summary>
internal static class DatasetTypeProvider
{
    public static XtDatasetType cutw(DatasetOptions options) => options.DatasetType;
}
