using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a subtype entry of a data source descriptor.
/// </summary>
internal static class SelfInstanceHolder442
{
    public static DataSourceDescriptor.Subtype CreateSubtype() => new();
}
