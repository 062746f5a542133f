namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2304
    {
        public static Point xaq(Part part) => part.End;

        public static Point GetEnd(Part part) => part.End;
    }
}
