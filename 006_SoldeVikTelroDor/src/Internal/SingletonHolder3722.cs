namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3722
    {
        public static void ssa(KeyMaterial material, byte[] value) => material.Key = value;
    }
}
