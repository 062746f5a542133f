namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3732
    {
        public static void ssc(KeyMaterial material, byte[] value) => material.Iv = value;
    }
}
