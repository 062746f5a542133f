using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The type of a field.
/// </summary>
internal static class InstanceHolder0949
{
    public static FieldType cteq(FieldDescriptor field) => field.Type;
}
