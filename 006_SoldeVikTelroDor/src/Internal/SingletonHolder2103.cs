namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2103
    {
        public static string vjo(Schema schema) => schema.Name;
    }
}
