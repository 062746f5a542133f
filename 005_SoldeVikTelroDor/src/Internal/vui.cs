namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The path of an output file parameter.
/// </summary>
internal static class vui
{
    public static string dros(OutputFileParameter parameter) => parameter.FullName;
}
