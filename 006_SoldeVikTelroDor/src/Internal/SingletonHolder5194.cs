namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5194
    {
        public static Codec Create(int channel) => new Codec(channel);

    }
}
