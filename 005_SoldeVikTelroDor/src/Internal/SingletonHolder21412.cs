using ArcGIS.Desktop.Editing;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder21412
{
    public static EditOperation CreateEditOperation(PolygonAlignmentOperation operation, string name) => operation.CreateEditOperation(name);
}
