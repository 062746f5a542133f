/*
 * Each read of Items lists the top-level layers and standalone tables of the currently active map
 * view and passes them to MapItemWrapper.ConfigureItem with the expand flag fixed at construction;
 * nothing is cached.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Mapping = ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

[SuppressMessage("ReSharper", "RedundantExtendsListEntry", Justification = "Come on, we're organizing.")]
internal sealed class MapViewContents : IItemSource
{
    private readonly bool _expand;

    public MapViewContents(bool expand)
    {
        _expand = expand;
    }

    public IFeatureItem[] Items
    {
        get
        {
            var mapView = Mapping.MapView.Active;

            // With no active map view the result is an empty array, not null.
            if (mapView is null)
            {
                return [];
            }

            var map = mapView.Map;

            var layers = map.Layers as IEnumerable<Mapping.MapMember> ?? [];

            var standaloneTables = map.StandaloneTables as IEnumerable<Mapping.MapMember> ?? [];

            // Union removes repeats and keeps first-seen order, layers before tables.
            var all = layers.Union(standaloneTables).ToArray();

            return MapItemWrapper.ConfigureItem(all, _expand);
        }
    }

    public Task<IFeatureItem[]> GetItemsAsync()
    {
        return Task.FromResult(Items);
    }
}
