namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder314
    {
        public static float pkr(ref float? value, float defaultValue) => value.GetValueOrDefault(defaultValue);
    }
}
