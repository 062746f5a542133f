using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the dataset type of a data source descriptor.
/// </summary>
internal static class InstanceHolder7
{
    public static void evhz(DataSourceDescriptor descriptor, XtDatasetType type) => descriptor.Type = type;

    public static void SetDatasetType(DataSourceDescriptor descriptor, XtDatasetType type) => descriptor.Type = type;
}
