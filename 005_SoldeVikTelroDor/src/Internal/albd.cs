using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Turns fields of the host into the part's field definitions.
/// </summary>
internal static class albd
{
    public static IFieldDefinition[] ewbx(IReadOnlyList<Field> fields) => fields?.Select(f => f.ToFieldDefinition()).ToArray() ?? [];
}
