using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the value of a subtype entry.
/// </summary>
internal static class SelfInstanceHolder446
{
    public static void SetValue(DataSourceDescriptor.Subtype subtype, object value) => subtype.Value = value;
}
