namespace SoldeVik.TelroDor.Internal
{
    internal static class KeyFilter
    {
        public static bool yic(ProgressNotifier notifier, int value) => notifier.Step(value);
    }
}
