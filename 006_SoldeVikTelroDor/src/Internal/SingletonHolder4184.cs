namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4184
    {
        public static SerializerOptions xpc() => new SerializerOptions();
    }
}
