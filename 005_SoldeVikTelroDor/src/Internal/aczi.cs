using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A label class's where clause.
/// </summary>
internal static class aczi
{
    public static string efye(LabelClass labelClass) => labelClass.GetWhereClause();
}
