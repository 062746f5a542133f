using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The naming rules of a datastore.
/// </summary>
internal static class vvo
{
    public static FieldTypeProfile drre(Datastore datastore) => datastore is Geodatabase geodatabase ? FieldTypeProfile.FromGeodatabase(geodatabase) : FieldTypeProfile.FileSystem;
}
