namespace SoldeVik.TelroDor.Internal
{
    internal static class ftt
    {
        public static byte[] yis(CipherContext2 context) => context.FinishOutput();
    }
}
