namespace SoldeVik.TelroDor.Internal
{
    internal static class ftq
    {
        public static int yim(CipherContext2 context, byte[] data) => context.ProcessBlock(data);
    }
}
