using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A label class's text symbol.
/// </summary>
internal static class InstanceHolder0426
{
    public static CIMTextSymbol ewyd(LabelClass labelClass) => labelClass.TextSymbol;
}
