namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder316
    {
        public static float pkv(ref float? value) => value.GetValueOrDefault();
    }
}
