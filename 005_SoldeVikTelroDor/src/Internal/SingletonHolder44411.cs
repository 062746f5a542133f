using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder44411
{
    public static Task RunAsync(SplitPolygonsOperation operation, ICancelTracker cancelTracker) => operation.ExecuteAsync(cancelTracker);
}
