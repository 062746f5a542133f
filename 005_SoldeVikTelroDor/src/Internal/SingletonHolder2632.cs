using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Adds dropped paths to the collection they were dropped on.
/// </summary>
internal static class SingletonHolder2632
{
    public static Task<IDataSource[]> elnb(ItemSourceBase source, string[] paths) => source.AddPathsAsync(paths);
}
