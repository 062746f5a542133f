namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The naming rules of the workspace at a path.
/// </summary>
internal static class vvw
{
    public static FieldTypeProfile drru(string path) => FieldTypeProfile.ForWorkspace(path);
}
