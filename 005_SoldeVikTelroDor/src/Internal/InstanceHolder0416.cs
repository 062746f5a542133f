using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A label class's standard placement properties.
/// </summary>
internal static class InstanceHolder0416
{
    public static CIMStandardLabelPlacementProperties ewyb(LabelClass labelClass) => labelClass.GetStandardLabelPlacementProperties();
}
