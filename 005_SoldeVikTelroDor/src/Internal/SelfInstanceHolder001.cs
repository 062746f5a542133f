using System.Linq;
using System.Reflection;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the schema field (length, scale, default value, domain...) that a field description keeps, or null.
/// </summary>
internal static class SelfInstanceHolder001
{
    public static ArcGIS.Core.Internal.CIM.Field fbmk(FieldDescription description) =>
        typeof(FieldDescription).GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
            .FirstOrDefault(field => field.FieldType == typeof(ArcGIS.Core.Internal.CIM.Field))?
            .GetValue(description) as ArcGIS.Core.Internal.CIM.Field;
}
