using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class cbm
    {
        public static void qxy(List<Schema> list, Schema item) => list.Add(item);
    }
}
