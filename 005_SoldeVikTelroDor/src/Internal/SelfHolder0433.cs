using System.IO;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the feature dataset an output's catalog path names: the folder between a geodatabase and the output's name (none otherwise).
/// </summary>
internal static class SelfHolder0433
{
    public static void SetOutputPath(SplitPolygonsParameters parameters, string path)
    {
        string parent = Path.GetDirectoryName(path ?? string.Empty);
        string workspace = Path.GetDirectoryName(parent ?? string.Empty);
        parameters.FeatureDatasetName = !string.IsNullOrEmpty(workspace) && Path.HasExtension(workspace) && !Path.HasExtension(parent)
            ? Path.GetFileName(parent)
            : null;
    }
}
