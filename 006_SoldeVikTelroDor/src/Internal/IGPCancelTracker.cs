namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Tells a running tool whether its caller has cancelled it.
    /// </summary>
    public interface IGPCancelTracker
    {
        bool IsCanceled();
    }
}
