using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the workspace and dataset a data connection names, and the geometry type of a map member.
/// </summary>
internal static class FileTools
{
    public static string GetDatasetName(CIMDataConnection connection) => connection switch
    {
        CIMStandardDataConnection standard => standard.Dataset,
        CIMFeatureDatasetDataConnection featureDataset => featureDataset.Dataset,
        _ => null,
    };

    public static string GetWorkspaceLocation(CIMDataConnection connection)
    {
        string connectionString = connection switch
        {
            CIMStandardDataConnection standard => standard.WorkspaceConnectionString,
            CIMFeatureDatasetDataConnection featureDataset => featureDataset.WorkspaceConnectionString,
            _ => null,
        };
        if (string.IsNullOrEmpty(connectionString))
            return null;
        int equals = connectionString.IndexOf('=');
        return equals < 0 ? connectionString : connectionString.Substring(equals + 1);
    }

    public static GeometryType GetGeometryPropertyType(MapMember member) =>
        member is BasicFeatureLayer layer ? layer.ShapeType.ToGeometryType() : GeometryType.Unknown;
}
