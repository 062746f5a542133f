namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the file a KML document writes an item to.
/// </summary>
internal static class acqi
{
    public static FileReference.ItemTarget efge(ISymbolEditor editor, string name) => editor.GetState(name);
}
