namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4222
    {
        public static string svw(string format, object first, object second) => string.Format(format, first, second);
    }
}
