namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3142
    {
        public static ConnectionState sno(IConnection connection) => connection.GetLastState();
    }
}
