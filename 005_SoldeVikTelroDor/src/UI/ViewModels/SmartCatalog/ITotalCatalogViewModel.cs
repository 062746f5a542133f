namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;

/// <summary>
/// The total catalog as its pane and its two panels see it (written from its callers: the pane refreshes the
/// current paths when it is activated; a panel browses only while the catalog is available).
/// </summary>
public interface ITotalCatalogViewModel : IAvailabilityChecker
{
    void UpdateCurrentPath();
}
