namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3064
    {
        public static TaggedItem<Point> xgm(Point point, long id, double tag) => new TaggedItem<Point>(point, id, tag);
    }
}
