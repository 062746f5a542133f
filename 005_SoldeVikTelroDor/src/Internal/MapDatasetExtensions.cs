using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The datasets behind the feature layers and standalone tables of a map (the domain manager's workspaces).
/// </summary>
internal static class MapDatasetExtensions
{
    public static IEnumerable<Dataset> GetAllDatasets(this Map map)
        => map.GetLayersAsFlattenedList().OfType<BasicFeatureLayer>().Select(layer => (Dataset)layer.GetTable())
            .Concat(map.GetStandaloneTablesAsFlattenedList().Select(table => (Dataset)table.GetTable()))
            .Where(dataset => dataset is not null);
}
