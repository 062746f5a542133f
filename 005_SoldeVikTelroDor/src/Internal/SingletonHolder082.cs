using ArcGIS.Desktop.Editing;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder082
{
    public static EditOperation eibc(FieldSyncJob job, string name) => job.CreateEditOperation(name);
}
