using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes an empty data source descriptor.
/// </summary>
internal static class DataSourceDescriptorFactory
{
    public static DataSourceDescriptor cvji() => new();

    public static DataSourceDescriptor Create() => new();
}
