using System;
using System.IO;
using System.Linq;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Where the data of a layer or table stands.
/// </summary>
internal static class MapMemberPathExtensions
{
    /// <summary>The first selected layer of the view, else its first selected table.</summary>
    public static MapMember GetSelectedMapMember(this MapView view) =>
        view.GetSelectedLayers()?.FirstOrDefault<MapMember>() ?? view.GetSelectedStandaloneTables()?.FirstOrDefault();

    /// <summary>
    /// The path of the member's dataset: its workspace (the DATABASE, or the URL of a service, of the connection string)
    /// joined with the dataset name (in a feature dataset, with the feature dataset's name and the dataset's); null when the member
    /// has neither data connection.
    /// </summary>
    public static string GetPath(this MapMember member)
    {
        var (connectionString, dataset) = member.GetDataConnection() switch
        {
            CIMStandardDataConnection standard => (standard.WorkspaceConnectionString, standard.Dataset),
            CIMFeatureDatasetDataConnection inFeatureDataset => (inFeatureDataset.WorkspaceConnectionString, Path.Combine(inFeatureDataset.FeatureDataset ?? "", inFeatureDataset.Dataset ?? "")),
            _ => (null, null),
        };
        string workspace = null;
        foreach (string pair in (connectionString ?? "").Split(';'))
        {
            int eq = pair.IndexOf('=');
            if (eq < 0)
                continue;
            string key = pair.Substring(0, eq).Trim();
            if (key.Equals("DATABASE", StringComparison.OrdinalIgnoreCase) || key.Equals("URL", StringComparison.OrdinalIgnoreCase))
                workspace = pair.Substring(eq + 1).Trim();
        }
        if (string.IsNullOrEmpty(workspace))
            return null;
        if (string.IsNullOrEmpty(dataset))
            return workspace;
        return PathUtils.IsWebPath(workspace) ? workspace.TrimEnd('/') + "/" + dataset : Path.Combine(workspace, dataset);
    }
}
