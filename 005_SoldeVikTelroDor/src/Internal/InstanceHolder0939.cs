using SoldeVik.Core.Data.Fields;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The type of a field, as text.
/// </summary>
internal static class InstanceHolder0939
{
    public static string cteo(FieldDescriptor field) => field?.Type.ToString();
}
