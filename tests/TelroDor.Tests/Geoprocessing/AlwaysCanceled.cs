using SoldeVik.TelroDor.Internal;

namespace TelroDor.Tests.Geoprocessing
{
    // The cancel tracker of a run the user has cancelled.
    internal sealed class AlwaysCanceled : IGPCancelTracker
    {
        public bool IsCanceled() => true;
    }
}
