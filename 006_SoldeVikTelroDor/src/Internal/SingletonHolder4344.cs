using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4344
    {
        public static void xqi(ItemSerializer serializer, IEnumerable<TaggedItem<Point>> items) => serializer.SetItems(items);
    }
}
