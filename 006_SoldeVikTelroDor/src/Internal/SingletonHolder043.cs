namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder043
    {
        public static string GetName(NamedValue2 value) => value.Name;
    }
}
