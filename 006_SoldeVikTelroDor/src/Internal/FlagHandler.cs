namespace SoldeVik.TelroDor.Internal
{
    internal static class FlagHandler
    {
        public static void Handle()
        {
        }
    }
}
