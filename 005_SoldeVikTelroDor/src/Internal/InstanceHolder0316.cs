using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the engine a label class's expression is written for.
/// </summary>
internal static class InstanceHolder0316
{
    public static void ewxh(LabelClass labelClass, LabelExpressionEngine engine) => labelClass.SetExpressionEngine(engine);
}
