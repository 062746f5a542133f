namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Splits a dataset path into the path of its workspace (or container) and the dataset's name.
/// </summary>
internal static class PathSplitter
{
    public static (string, string) SplitDatasetPath(this string path) =>
        string.IsNullOrEmpty(path) ? (null, null) : (System.IO.Path.GetDirectoryName(path), System.IO.Path.GetFileName(path));

    public static (string, string) Split(string path) => SplitDatasetPath(path);
}
