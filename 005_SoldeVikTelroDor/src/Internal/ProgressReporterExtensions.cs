namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The members the progress tracker reads on a progress reporter, under the reporter's own names.
/// </summary>
internal static class ProgressReporterExtensions
{
    extension(IProgressReporter reporter)
    {
        public bool IsCancellationRequested => reporter.IsCanceled;

        public int Value
        {
            get => reporter.CurrentPosition;
            set => reporter.CurrentPosition = value;
        }

        public int Position
        {
            get => reporter.CurrentPosition;
            set => reporter.CurrentPosition = value;
        }

        public void Reset() => reporter.CurrentPosition = reporter.MinRange;
    }
}
