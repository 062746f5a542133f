namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1232
    {
        public static int ryv(ref int? value) => value.Value;
    }
}
