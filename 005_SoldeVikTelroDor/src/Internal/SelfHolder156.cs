using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder156
{
    public static int fjfn(List<DataItem> items) => items.Count;
}
