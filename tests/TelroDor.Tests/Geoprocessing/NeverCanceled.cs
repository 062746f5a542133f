using SoldeVik.TelroDor.Internal;

namespace TelroDor.Tests.Geoprocessing
{
    // The cancel tracker the script toolbox hands the tools; these runs are never canceled.
    internal sealed class NeverCanceled : IGPCancelTracker
    {
        public bool IsCanceled() => false;
    }
}
