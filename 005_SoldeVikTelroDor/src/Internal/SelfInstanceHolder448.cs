using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the value of a subtype entry.
/// </summary>
internal static class SelfInstanceHolder448
{
    public static object GetValue(DataSourceDescriptor.Subtype subtype) => subtype.Value;
}
