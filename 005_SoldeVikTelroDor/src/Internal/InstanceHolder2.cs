using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A data source descriptor's dataset type.
/// </summary>
internal static class InstanceHolder2
{
    public static XtDatasetType GetDatasetType(DataSourceDescriptor descriptor) => descriptor.Type;
}
