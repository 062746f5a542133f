using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The dataset a dataset source stands for.
/// </summary>
internal static class SelfHolder3702
{
    public static Dataset GetDataset(DatasetDataSource source) => source.Dataset;
}
