namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1422
    {
        public static void Invoke(IRecord store, string key, DataSource record, SaveOptions options) => store.Register(key, record, options);
    }
}
