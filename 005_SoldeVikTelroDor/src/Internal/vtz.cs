using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Validates an output table name in a geodatabase.
/// </summary>
internal static class vtz
{
    public static IMessageLog droa(IMessageLog log, Geodatabase geodatabase, string name) => log.ValidateTableName(geodatabase, name);
}
