namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2284
    {
        public static Point xam(Part part) => part.Start;

        public static Point GetStart(Part part) => part.Start;
    }
}
