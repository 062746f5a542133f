using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The contents items (as Identify Pro lists them) of a map's layers and standalone tables: each kind of layer or table as its item.
/// </summary>
internal static class MapMemberItemExtensions
{
    public static BasicFeatureLayerItem2 MakeTocItem(this FeatureLayer layer) => new FeatureLayerItem2(layer);

    public static BasicFeatureLayerItem2 MakeTocItem(this AnnotationLayer layer) => new AnnotationLayerItem2(layer);

    public static BasicFeatureLayerItem2 MakeTocItem(this DimensionLayer layer) => new DimensionLayerItem2(layer);

    public static StandaloneTableItem2 MakeTocItem(this StandaloneTable table) => new StandaloneTableItem2(table);

    public static LayerItem MakeTocItem(this CompositeLayer layer) => new CompositeLayerItem2(layer);
}
