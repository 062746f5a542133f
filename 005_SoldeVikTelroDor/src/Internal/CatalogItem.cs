// ReSharper disable once CheckNamespace
namespace SoldeVik.TelroDor.Internal;

public sealed class CatalogItem(string source)
{
    /// <summary>
    /// Wrapper starts as SingletonHolder1037.datd applied to the constructor's source string, and
    /// can be replaced afterward.
    /// </summary>
    public SoldeVik.TelroDor.Tools.SmartCatalog.ItemWrapper Wrapper
    {
        get;
        set;
    } = SingletonHolder1037.datd(source);
}
