/*
 * Base data source for a map layer. The name and record properties are computed once from the
 * layer at construction. Text is fetched on demand through QueuedTask.Run, so the map member is
 * read on the worker thread.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

internal partial class MapSource(ILayer mapItem) : IFeatureSource, IDataSource
{
    private readonly ILayer item = mapItem;
    private readonly string name = EntryPathProvider.cvag(mapItem);
    private readonly IRecordProperties recordProperties = akxl.evun(mapItem);


    public ILayer Layer => item;

    public string Identifier => name;

    public virtual Task<DataSourceDescriptor> DescribeAsync() => Task.FromResult(new DataSourceDescriptor { Type = XtDatasetType.Table });

    public Task<string> GetTextAsync()
    {
        return QueuedTask.Run(() => GetText(), TaskCreationOptions.None);
    }

    public Task<Dictionary<string, string>> GetPropertiesAsync()
    {
        return InstanceHolder0879.ctec(recordProperties);
    }


    public string Name => name;

    private string GetText()
    {
        var layer = aldf.ewgb(this);
        var mapMember = layer is null ? null : EnvelopeExtractor.Unwrap<MapMember>(layer);
        // Falls back to an empty string when the layer, its map member or the text read from it is
        // null, so callers never receive null.
        return (mapMember is null ? null : SelfHolder0402.dumc(mapMember)) ?? string.Empty;
    }
}
