using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The locations of a project that a data source selector offers (written from ProjectLocationsViewModel, its caller):
/// the workspaces of the active map's layers and tables, the project's folder connections and its geodatabases.
/// </summary>
internal static class ProjectLocationExtensions
{
    public static IReadOnlyList<string> GetActiveMapWorkspacePaths(this Project project)
    {
        Map map = MapView.Active?.Map;
        if (map == null)
        {
            return null;
        }

        IEnumerable<Table> tables = map.GetLayersAsFlattenedList().OfType<BasicFeatureLayer>().Select(layer => layer.GetTable())
            .Concat(map.GetStandaloneTablesAsFlattenedList().Select(table => table.GetTable()));
        return tables.Where(table => table != null)
            .Select(table => table.GetDatastore()?.GetPath()?.LocalPath)
            .Distinct()
            .ToList();
    }

    public static IReadOnlyList<string> GetFolders(this Project project) =>
        project.GetItems<FolderConnectionProjectItem>().Select(item => item.Path).ToList();

    public static IReadOnlyList<string> GetGeodatabases(this Project project) =>
        project.GetItems<GDBProjectItem>().Select(item => item.Path).ToList();
}
