using SoldeVik.TelroDor.Tools.SmartCatalog;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes the catalog item wrapper of a path.
/// </summary>
internal static class SingletonHolder1037
{
    public static ItemWrapper datd(string path) => ItemWrapper.Create(path);
}
