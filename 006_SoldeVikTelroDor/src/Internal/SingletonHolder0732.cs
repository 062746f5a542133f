namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0732
    {
        public static IRecord ruz(IConnection connection) => connection.OpenStore();
    }
}
