namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder004
    {
        public static string GetName(SimpleField field) => field.Name;
    }
}
