using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder05013
{
    public static string dtac(Dataset dataset) => dataset.GetWorkspacePath();
}
