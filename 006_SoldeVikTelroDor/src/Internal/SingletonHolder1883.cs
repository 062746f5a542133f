namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1883
    {
        public static string vhw(string value) => value.Trim();
    }
}
