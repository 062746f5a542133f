using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A label class's Maplex placement properties.
/// </summary>
internal static class InstanceHolder0406
{
    public static CIMMaplexLabelPlacementProperties ewxz(LabelClass labelClass) => labelClass.GetMaplexLabelPlacementProperties();
}
