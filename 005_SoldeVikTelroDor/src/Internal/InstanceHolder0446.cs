using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The engine a label class's expression is written for.
/// </summary>
internal static class InstanceHolder0446
{
    public static LabelExpressionEngine ewyh(LabelClass labelClass) => labelClass.GetExpressionEngine();
}
