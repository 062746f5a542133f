using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the key of a subtype entry.
/// </summary>
internal static class SelfInstanceHolder447
{
    public static DataSourceSubtype GetKey(DataSourceDescriptor.Subtype subtype) => subtype.Key;
}
