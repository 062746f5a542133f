namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3974
    {
        public static bool xnm(FillOptions2 options) => options.IsClosed;
    }
}
