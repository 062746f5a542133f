using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Adds an item to an info list.
/// </summary>
internal static class SingletonHolder239
{
    public static void AddItem(List<IInfoItem> list, IInfoItem item) => list.Add(item);
}
