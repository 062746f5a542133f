namespace SoldeVik.TelroDor.UI.ViewModels.DataSourceManager
{
    /// <summary>
    /// A change the data source manager records for an element (a data source replaced, an element's changes); it tells of itself through ToString.
    /// </summary>
    public interface IDSMChange
    {
    }
}
