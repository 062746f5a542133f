/*
 * Wraps a composite layer and, once at construction, gathers its child layers plus any standalone
 * tables into one array for MapItemWrapper.ConfigureItem; Items and GetItemsAsync then return that
 * same cached result.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Mapping = ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal sealed class CompositeLayerItem : LayerItemBase,
    IItemSource
{
    private readonly IFeatureItem[] _items;

    internal CompositeLayerItem(Mapping.CompositeLayer compositeLayer, bool expand) : base(compositeLayer)
    {
        var layers = compositeLayer.Layers as IEnumerable<Mapping.MapMember> ?? [];
        
        // Tables are read only when the layer implements IStandaloneTableContainer, and a null
        // Layers or StandaloneTables list becomes empty.
        var tables = compositeLayer is not Mapping.IStandaloneTableContainer tableContainer
            ? []
            : tableContainer.StandaloneTables as IEnumerable<Mapping.MapMember> ?? [];
        
        // Union drops repeated members and keeps first-seen order, layers before tables.
        var all = layers.Union(tables).ToArray();

        _items = MapItemWrapper.ConfigureItem(all, expand);
    }

    public IFeatureItem[] Items => _items;

    [SuppressMessage("ReSharper", "HeuristicallyUnreachableCode")]
    [SuppressMessage("ReSharper", "MergeSequentialPatterns")]
    public Task<IFeatureItem[]> GetItemsAsync()
    {
        return Task.FromResult(Items);
    }
}
