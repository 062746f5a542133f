namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2313
    {
        public static Schema vle() => new Schema();
    }
}
