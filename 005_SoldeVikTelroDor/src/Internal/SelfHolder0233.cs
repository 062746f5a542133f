using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0233
{
    public static void SetEnabled(IdField idField, bool add) => idField.Add = add;
    public static void SetAddField(IdField idField, bool add) => idField.Add = add;
}
