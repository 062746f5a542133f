using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class GeometryEnumeratorCurrent
    {
        public static Geometry2 GetCurrent(ref List<Geometry2>.Enumerator enumerator) => enumerator.Current;

        public static NativeGeometry GetCurrent(IEnumerator<NativeGeometry> enumerator) => enumerator.Current;
    }
}
