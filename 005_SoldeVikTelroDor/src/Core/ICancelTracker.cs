namespace SoldeVik.TelroDor.Core
{
    using SoldeVik.TelroDor.Internal;

    [NotInternalized]
    public interface ICancelTracker
    {
        bool IsCancellationRequested { get; }

        string Message { get; set; }

        int MaxRange { get; set; }

        int Position { get; }

        /// <param name="min">minimum value in CancelTracker range</param>
        /// <param name="max">maximum value in CancelTracker range</param>
        /// <param name="step">step count</param>
        void InitCancelTracker(long min, long max, long step);
        void SetPosition(long position);
        void Step();
        void SetMessage(string message);
        void ThrowIfCancellationRequested();
    }
}
