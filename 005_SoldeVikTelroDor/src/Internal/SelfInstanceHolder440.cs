using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the dataset type of a data source descriptor.
/// </summary>
internal static class SelfInstanceHolder440
{
    public static void SetType(DataSourceDescriptor descriptor, XtDatasetType type) => descriptor.Type = type;
}
