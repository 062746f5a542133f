namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0722
    {
        public static IConnection rux() => LicenseEngine.NativeEngine.Load<IConnection>();
    }
}
