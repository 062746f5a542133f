using System.Linq;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Copies extensions to an array.
/// </summary>
internal static class SingletonHolder0412
{
    public static ExtensionItemBase[] ekvy(IEnumerable<ExtensionItemBase> items) => items.ToArray();
}
