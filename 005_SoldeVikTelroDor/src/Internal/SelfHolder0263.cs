using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0263
{
    public static bool GetEnabled(IdField idField) => idField.Add;
    public static bool GetAddField(IdField idField) => idField.Add;
}
