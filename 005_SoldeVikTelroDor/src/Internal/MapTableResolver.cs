using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The table behind a source's dataset (the dataset itself: the stand-in's tables are not joined).
/// </summary>
internal static class MapTableResolver
{
    public static Table drqy(Table table) => table;
}
