namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0082
    {
        public static MultipointMeasure rpz() => new MultipointMeasure();
    }
}
