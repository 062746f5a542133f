namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3762
    {
        public static void ssi(ErrorInfo info, int value) => info.Code = value;
    }
}
