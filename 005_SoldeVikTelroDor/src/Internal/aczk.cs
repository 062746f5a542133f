using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a label class's where clause.
/// </summary>
internal static class aczk
{
    public static void efyi(LabelClass labelClass, string whereClause) => labelClass.SetWhereClause(whereClause);
}
