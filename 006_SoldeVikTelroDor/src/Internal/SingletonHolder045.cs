namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder045
    {
        public static string opy(KmlObject item) => item.Id;

        public static string GetName(Schema schema) => schema.Name;
    }
}
