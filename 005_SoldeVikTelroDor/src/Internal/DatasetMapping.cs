namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A dataset that a map of a project file uses: the dataset, the map and the project file.
/// </summary>
public sealed class DatasetMapping(string dataset, string map, FileDetails searchResult)
{
    public string Dataset { get; } = dataset;

    public string Map { get; } = map;

    public FileDetails SearchResult { get; } = searchResult;
}
