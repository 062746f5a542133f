namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The naming rules used when a source has no datastore: a file geodatabase's.
/// </summary>
internal static class vvn
{
    public static FieldTypeProfile drrc() => FieldTypeProfile.FileGDB;
}
