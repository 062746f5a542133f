namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the folder of files a KML document writes beside it.
/// </summary>
internal static class acul
{
    public static FileReference efok(ISymbolEditor editor) => editor.Library;
}
