namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The licence record store of the native licensing engine, opened once.
    /// </summary>
    internal static class CacheStore
    {
        public static readonly IRecord Cache = SingletonHolder0732.ruz(SingletonHolder0722.rux());
    }
}
