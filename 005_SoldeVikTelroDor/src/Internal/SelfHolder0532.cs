using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0532
{
    public static Selection GetSelection(FeatureLayer layer) => layer.GetSelection();
}
