using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a label class's text symbol.
/// </summary>
internal static class acyn
{
    public static void efwo(LabelClass labelClass, CIMTextSymbol symbol) => labelClass.SetTextSymbol(symbol);
}
