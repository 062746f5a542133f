using System.Linq;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Tools.IdentifyPro;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The contents items of a map's (or group layer's) layers and tables, each made as Identify Pro makes it; expanded, a group layer
/// stands as its own layers and tables instead of its group item.
/// </summary>
internal static class MapItemWrapper
{
    public static IFeatureItem[] ConfigureItem(MapMember[] members, bool expand)
    {
        return members.SelectMany(member => expand && member is CompositeLayer group
                ? ConfigureItem(group.Layers.Concat<MapMember>(group is IStandaloneTableContainer tables ? tables.StandaloneTables : []).ToArray(), true)
                : new IFeatureItem[]
                {
                    member switch
                    {
                        CompositeLayer layer => layer.MakeTocItem(),
                        IDisplayTable table => IdentifyProTool.MakeTocItem(table),
                        _ => null
                    }
                })
            .Where(item => item != null).ToArray();
    }
}
