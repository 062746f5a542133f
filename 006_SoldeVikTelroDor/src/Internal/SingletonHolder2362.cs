namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2362
    {
        public static byte[] sho(HexKeyProbe value) => value.Value.ToByteArray(isUnsigned: true, isBigEndian: true);
    }
}
