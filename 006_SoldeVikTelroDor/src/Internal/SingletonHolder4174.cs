namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4174
    {
        public static ItemSerializer xpa(ProgressNotifier notifier) => new ItemSerializer(notifier);
    }
}
