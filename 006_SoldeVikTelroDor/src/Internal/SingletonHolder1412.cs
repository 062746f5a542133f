namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1412
    {
        public static string Invoke(EntityCollection collection) => collection.Text;
    }
}
