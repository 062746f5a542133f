namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2242
    {
        public static int sgq(IValueReader reader) => reader.GetLength();
    }
}
