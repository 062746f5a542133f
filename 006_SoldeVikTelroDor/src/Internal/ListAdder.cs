using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ListAdder
    {
        public static void xzs(List<ISerializable> list, ISerializable item) => list.Add(item);
    }
}
