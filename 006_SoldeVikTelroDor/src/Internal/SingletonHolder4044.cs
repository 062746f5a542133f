namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4044
    {
        public static Transform xoa() => new Transform();
    }
}
