namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4484
    {
        public static long GetIndex(TaggedItem<Point> item) => item.Id;
    }
}
