using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a label class's Maplex placement properties.
/// </summary>
internal static class InstanceHolder0376
{
    public static void ewxt(LabelClass labelClass, CIMMaplexLabelPlacementProperties properties) => labelClass.SetMaplexLabelPlacementProperties(properties);
}
