namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder481
    {
        public static string pxo(string value) => value.Trim();
    }
}
