namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3702
    {
        public static KeyMaterial srw() => new KeyMaterial();
    }
}
