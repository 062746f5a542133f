namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1502
    {
        public static void Invoke(IRecord store, string key, DataSource record) => store.Unregister(key, record);
    }
}
