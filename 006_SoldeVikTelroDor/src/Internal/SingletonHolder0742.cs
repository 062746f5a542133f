namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0742
    {
        public static string rvb(EntityCollection collection) => collection.Text;
    }
}
