using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the key of a subtype entry.
/// </summary>
internal static class SelfInstanceHolder444
{
    public static void SetKey(DataSourceDescriptor.Subtype subtype, DataSourceSubtype key) => subtype.Key = key;
}
