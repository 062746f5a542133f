namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The cipher session of the native licensing engine, opened once.
    /// </summary>
    internal static class CipherContext
    {
        public static readonly ICipherSession Context = SingletonHolder0722.rux().OpenSession();
    }
}
