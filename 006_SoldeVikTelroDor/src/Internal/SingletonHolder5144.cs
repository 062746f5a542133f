using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5144
    {
        public static void xwm(GeometryBlockSource source, IEnumerable<NativeGeometry> items) => source.SetItems(items);
    }
}
