using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a label class's standard placement properties.
/// </summary>
internal static class InstanceHolder0356
{
    public static void ewxp(LabelClass labelClass, CIMStandardLabelPlacementProperties properties) => labelClass.SetStandardLabelPlacementProperties(properties);
}
