using ArcGIS.Desktop.Editing;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder42111
{
    public static EditOperation dyoq(SplitPolygonsOperation operation, string name) => operation.CreateEditOperation(name);
}
