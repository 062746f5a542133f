using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class ListFinder
{
    public static int FindIndex(List<int> list, Predicate<int> match) => list.FindIndex(match);
}
