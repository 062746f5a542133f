namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1572
    {
        public static void Invoke(CachedHandle handle) => SingletonHolder3812.sss(handle.Handle);
    }
}
