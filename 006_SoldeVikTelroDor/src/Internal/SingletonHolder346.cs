namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder346
    {
        public static StyleSettings pnd() => new StyleSettings();
    }
}
