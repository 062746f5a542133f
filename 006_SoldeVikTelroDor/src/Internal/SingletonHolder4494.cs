namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4494
    {
        public static double GetTag(TaggedItem<Point> item) => item.Tag;
    }
}
