/*
 * Types for table-of-contents items: the item kinds, the list sort modes, and a read-only
 * interface that gives each item a name and a kind.
 */
namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public enum TocItemType
    {
        Row,
        Feature,
        FeatureLayer,
        StandaloneTable,
        Dataset

    }

    public enum ListSortType
    {
        None,
        ID,
        Name
    }

    /// <summary>
    /// Toc item view model class
    /// </summary>
    public interface ITocObject
    {
        public string Name { get; }

        public TocItemType Type { get; }
    }
}
