using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class DatasetNamer
{
    public static string drge(Dataset dataset) => dataset.GetDatasetFilePath();
}
