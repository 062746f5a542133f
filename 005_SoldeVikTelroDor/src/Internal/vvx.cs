using System.Linq;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a source has an object id field.
/// </summary>
internal static class vvx
{
    public static bool drrw(IFieldSource source) => source.Fields?.Any(f => f.FieldType == FieldType.OID) == true;
}
