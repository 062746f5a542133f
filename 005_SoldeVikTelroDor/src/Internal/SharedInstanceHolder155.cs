using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

internal static class SharedInstanceHolder155
{
    public static Task ExecuteAsync(AlignPolygonsOperation operation, ICancelTracker cancelTracker) => operation.ExecuteAsync(cancelTracker);
}
