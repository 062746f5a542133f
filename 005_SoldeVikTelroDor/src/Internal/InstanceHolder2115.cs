using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder2115
{
    public static FeatureClass esyl(EnvelopeSelectionTool tool) => tool.FeatureClass;
}
